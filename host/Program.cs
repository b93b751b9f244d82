using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>`dotnet run --project host`: starts the game server stand-in, sets the settings, registers the scenes,
    /// loads scene 0, then runs frames as the typed commands on standard input ask.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var prefs = Environment.GetEnvironmentVariable("SMOKEHEAD_PLAYERPREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".smokehead", "PlayerPrefs.json");
            if (Environment.GetEnvironmentVariable("SMOKEHEAD_SERVER_DATA") == null && prefs != "")
                Environment.SetEnvironmentVariable("SMOKEHEAD_SERVER_DATA", Path.Combine(Path.GetDirectoryName(Path.GetFullPath(prefs)), "ServerData.json"));
            using (var server = new GameServer.Server())
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SMOKEHEAD_SERVER")))
                    Environment.SetEnvironmentVariable("SMOKEHEAD_SERVER", server.Address);
                var shell = new Shell(Console.Out, server);
                Console.WriteLine("Smokehead host. " + Shell.Help);
                shell.Start(prefs);
                string line;
                while ((line = Console.ReadLine()) != null)
                    if (!shell.Execute(line)) break;
            }
            return 0;
        }
    }
}
