using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>`dotnet run --project host`: sets the settings, registers the scenes, loads scene 0, then runs frames
    /// as the typed commands on standard input ask.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var prefs = Environment.GetEnvironmentVariable("SMOKEHEAD_PLAYERPREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".smokehead", "PlayerPrefs.json");
            PlayerPrefs.Open(prefs);
            Scenes.Register();
            var shell = new Shell(Console.Out);
            Console.WriteLine("Smokehead host. " + Shell.Help);
            Engine.LoadSceneNow(Engine.SceneName(0));
            shell.Settle();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!shell.Execute(line)) break;
            return 0;
        }
    }
}
