// Stand-in for Unity's crash reporter (not Unity's code): once initialised, it keeps a report of each exception
// that escapes a call the engine made (a button press, a message, a coroutine).
using System;
using System.Collections.Generic;

namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        static readonly List<string> kept = new List<string>();
        public static bool isEnabled { get; private set; }
        /// <summary>The reports kept in this run, oldest first.</summary>
        public static IReadOnlyList<string> reports { get { return kept; } }

        public static void Init(string projectId, string version, string userId) { isEnabled = true; }

        internal static void Report(Exception e)
        {
            if (isEnabled && e != null) kept.Add(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
        internal static void Clear() { kept.Clear(); isEnabled = false; }
    }
}
