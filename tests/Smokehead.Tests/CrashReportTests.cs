/*
 * Pressing CrashForMe must print the thrown exception as a crash report, file exactly one report,
 * and leave the game on the Registration scene.
 */
using UnityEngine.CrashLog;
using Xunit;

namespace Smokehead.Tests
{
    public class CrashReportTests
    {
        [Fact]
        public void CrashForMe_reaches_the_crash_reporter_and_the_program_goes_on()
        {
            var game = new Game();

            var printed = game.Run("press ThrowMeAnException CrashForMe");

            Assert.Contains("crash report: System.Exception: Button press exception", printed);
            Assert.Single(CrashReporting.reports);
            Assert.Contains("scene Registration", game.Run("show"));
        }
    }
}
