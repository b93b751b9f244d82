using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Smokehead.Tests
{
    /// <summary>Starts the game as the host does (same scene builders, same typed commands), with PlayerPrefs in memory.</summary>
    public class Game
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Shell Shell;

        public Game()
        {
            Debug.Quiet = true;
            // No game server: the code's server hosts point at a closed loopback port.
            Environment.SetEnvironmentVariable("SMOKEHEAD_SERVER", "127.0.0.1:" + ClosedPort());
            Engine.Reset();
            PlayerPrefs.Open(null);
            Scenes.Register();
            Shell = new Shell(Output);
            Engine.LoadSceneNow(Engine.SceneName(0));
            Shell.Settle();
        }

        static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Runs typed commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            Output.GetStringBuilder().Clear();
            foreach (var c in commands) Shell.Execute(c);
            return Output.ToString();
        }
    }
}
