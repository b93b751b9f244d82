using UnityEngine;
using UnityEngine.CrashLog;

public class ThrowMeAnException : MonoBehaviour {
    /// <summary>
    /// Runs before any button press can call CrashForMe.
    /// </summary>
    void Awake() {
        //Initialize Unity Crash Reporter for this project.
        CrashReporting.Init("YOUR_PROJECT_ID", string.Empty, string.Empty);
    }

    /// <summary>
    /// Left uncaught on purpose so it reaches the crash reporter.
    /// </summary>
    public void CrashForMe() {
        //Throw a test exception to capture in the Unity Crash Reporter.
        throw new System.Exception("Button press exception");
    }
}
