/*
 * Covers the Registration scene's paths when the game starts: the first start, a returning player,
 * a version the server rejects, and a server that cannot be reached. Each test builds a `Game`,
 * lets time pass with `wait`, and checks printed status lines, `PlayerPrefs` flags, the active
 * scene and the records on the server. The returning-player test keeps the prefs in a temp file so
 * that `restart` finds the saved email, and it edits the server's stored data in between.
 * Environment variables and temp files are cleared in `finally`, because the process is shared
 * with later tests.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.CrashLog;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The Registration scene's jobs: first start, returning player, a game too old for the server, server not reachable.</summary>
    public class RegistrationTests
    {
        [Fact]
        public void First_start_syncs_the_catalogues_asks_a_name_registers_the_guest_and_opens_the_profile()
        {
            using (var game = new Game(withServer: true))
            {
                // Within the first second, the gun and version catalogues are synced, which sets
                // their prefs flags, and the name prompt is printed.
                var printed = game.Run("wait 1");
                Assert.Contains("[StatusText] Enter your name", printed);
                Assert.Equal(1, PlayerPrefs.GetInt("gunDataLoadeds"));
                Assert.Equal(1, PlayerPrefs.GetInt("versionDataLoaded"));

                game.Run("type NameField Bob", "press RegisterScreen OnRegisterClick", "wait 1");

                var email = PlayerPrefs.GetString("email_ID");
                Assert.Equal(1, PlayerPrefs.GetInt("register"));
                // A registered guest gets an email that starts with guest_, and the server holds a
                // record under that email.
                Assert.StartsWith("guest_", email);
                Assert.NotNull(game.Server.Find(email));
                Assert.Equal("PlayerProfile", Engine.ActiveScene);
                Assert.Equal("Bob", DataManager.instance.playerProfile.PlayerName);
                Assert.Equal(email, DataManager.instance.playerProfile.PlayerId);
                // A new player starts with the G_RIFLE1 gun already in use.
                Assert.True(DataManager.instance.GetGun("G_RIFLE1").IsInUse);
            }
        }

        [Fact]
        public void A_returning_player_is_logged_in_with_the_servers_data_without_being_asked_a_name_whatever_the_catalogue_lost_or_gained()
        {
            var prefs = Path.GetTempFileName();
            File.Delete(prefs);
            try
            {
                using (var game = new Game(withServer: true, playerPrefsFile: prefs))
                {
                    game.Run("wait 1", "type NameField Bob", "press RegisterScreen OnRegisterClick", "wait 1");
                    // Sets the player's gold on the server, so the restart can show that the
                    // profile comes from there.
                    game.Run("server Gold 4321");
                    // A gun new to the catalogue has nothing saved yet; a scope bought once is no longer sold.
                    PlayerPrefs.SetString("G_SMG1", "");
                    var player = game.Server.Find(PlayerPrefs.GetString("email_ID"));
                    var data = JObject.Parse(player.playerData);
                    // SC_GONE is not in the catalogue. SC_1 must still load as purchased, with no
                    // crash report.
                    data["purchasedScopeIDList"] = new JArray("SC_GONE", "SC_1");
                    player.playerData = data.ToString();

                    // After the restart, the saved email must log the player straight in, with no
                    // name prompt and the server's 4321 gold.
                    var printed = game.Run("restart", "wait 1");

                    Assert.DoesNotContain("Enter your name", printed);
                    Assert.Equal("PlayerProfile", Engine.ActiveScene);
                    Assert.Empty(CrashReporting.reports);
                    Assert.Equal(4321, DataManager.instance.playerProfile.Gold);
                    Assert.Equal("Bob", DataManager.instance.playerProfile.PlayerName);
                    Assert.True(DataManager.instance.GetScopeData("SC_1").IsPurchased);
                }
            }
            finally { File.Delete(prefs); }
        }

        [Fact]
        public void A_game_older_than_the_server_accepts_is_asked_to_update_and_stays()
        {
            // This lowest version is above the game's own, so the server refuses it. The variable
            // is cleared in `finally`.
            Environment.SetEnvironmentVariable("SMOKEHEAD_SERVER_LOWEST_VERSION", "111");
            try
            {
                using (var game = new Game(withServer: true))
                {
                    game.Run("wait 2");
                    // The update prompt and panel appear, and the game stays in the Registration
                    // scene.
                    Assert.Equal("A new version of the game is available. Please update.", Game.TextOf("StatusText"));
                    Assert.True(Game.Shown("NewVersionPanel"));
                    Assert.Equal("Registration", Engine.ActiveScene);
                }
            }
            finally { Environment.SetEnvironmentVariable("SMOKEHEAD_SERVER_LOWEST_VERSION", null); }
        }

        [Fact]
        public void Without_the_server_start_up_shows_the_local_version_asks_a_name_and_offers_a_retry()
        {
            // With no server, the server address points at a loopback port with nothing listening.
            var game = new Game();
            // The output is read before `Run` clears it, so the lines printed during startup are
            // kept along with the wait's output.
            var printed = game.Output.ToString() + game.Run("wait 2");
            Assert.Contains("[StatusText] Local Version", printed);
            Assert.Contains("[StatusText] Enter your name", printed);
            Assert.False(Game.Shown("LoadingAnimation"));
            game.Run("type NameField Bob", "press RegisterScreen OnRegisterClick", "wait 2");
            // Registering without the server shows the load error and the retry panel, keeps the
            // game in Registration and logs no crash report.
            Assert.Equal("Player data could not be loaded", Game.TextOf("StatusText"));
            Assert.True(Game.Shown("RetryPanel"));
            Assert.Equal("Registration", Engine.ActiveScene);
            Assert.Empty(CrashReporting.reports);
        }
    }
}
