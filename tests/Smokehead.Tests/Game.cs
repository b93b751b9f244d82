using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using Server = GameServer.Server;

// The engine stand-in is one process-wide world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Smokehead.Tests
{
    /// <summary>Starts the game as the host does (same scene builders, same typed commands). PlayerPrefs are in memory
    /// unless a file is given; without the server stand-in the code's server hosts point at a closed loopback port.</summary>
    public class Game : IDisposable
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Shell Shell;
        public readonly Server Server;

        public Game(bool withServer = false, string playerPrefsFile = null)
        {
            Debug.Quiet = true;
            Server = withServer ? new Server() : null;
            Environment.SetEnvironmentVariable("SMOKEHEAD_SERVER", withServer ? Server.Address : "127.0.0.1:" + Server.FreePort());
            Shell = new Shell(Output, Server);
            Shell.Start(playerPrefsFile);
        }

        /// <summary>Registers a new player as a user does and waits for the profile scene's lobby; returns what it printed.</summary>
        public string EnterProfile()
        {
            return Run("wait 1", "type NameField Bob", "press RegisterScreen OnRegisterClick", "wait 1");
        }

        /// <summary>The player's energy as the server counts it.</summary>
        public static int ServerEnergy()
        {
            var form = new WWWForm();
            form.AddField("email", UnityUtility.EncryptData(PlayerPrefs.GetString("email_ID")));
            var www = new WWW("http://game.example/api/v1/player/energy/get", form);
            while (!www.isDone) System.Threading.Thread.Sleep(5);
            return (int)Newtonsoft.Json.Linq.JObject.Parse(UnityUtility.DecryptData(www.text))["data"]["energy"];
        }

        /// <summary>Whether the named object is in the scene and active.</summary>
        public static bool Shown(string name) { return GameObject.Find(name) != null; }

        public static string TextOf(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

        /// <summary>Runs typed commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            Output.GetStringBuilder().Clear();
            foreach (var c in commands) Shell.Execute(c);
            return Output.ToString();
        }

        public void Dispose() { Server?.Dispose(); }
    }
}
