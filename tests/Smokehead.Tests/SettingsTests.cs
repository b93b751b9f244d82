/*
 * Drives the settings panel through the Game harness with a live server, using "press", "type",
 * "wait" and "restart" commands, and checks local state, PlayerPrefs and the server's stored
 * record. The player's record on the server is always found by the "email_ID" PlayerPrefs value,
 * which the Facebook tests expect to change from the guest's id to the linked account's email. The
 * tests cover settings that are saved on leaving and restored after a restart, Facebook linking
 * (cancelled, failing on the server, or meeting existing data), and language cycling.
 */
using System.IO;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The settings panel's jobs: settings kept on the server, the Facebook account link, the language.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Command that opens the settings screen; the tests send it first, and again after a
        /// restart or a trip home, before reading panel values.
        /// </summary>
        const string OpenSettings = "press ScreenManager SetScreen SETTING_SCREEN NON";

        /// <summary>
        /// Reads the server record for the current email, parses its playerData JSON and returns
        /// the "playerSettings" object; the cast throws if that key holds anything but an object.
        /// </summary>
        static JObject ServerSettings(Game game)
        {
            // Key names below, such as "mouseSenstivity", must match the server's JSON exactly.
            return (JObject)JObject.Parse(game.Server.Find(PlayerPrefs.GetString("email_ID")).playerData)["playerSettings"];
        }

        [Fact]
        public void Settings_are_saved_to_the_server_on_leaving_and_shown_again_after_a_restart()
        {
            // GetTempFileName creates the file, so deleting it leaves an unused path and the game
            // starts with no saved prefs; the finally block removes whatever the game wrote there.
            var prefs = Path.GetTempFileName();
            File.Delete(prefs);
            try
            {
                using (var game = new Game(withServer: true, playerPrefsFile: prefs))
                {
                    game.EnterProfile();
                    // After these two presses the graphics label must read LOW, which the server
                    // stores as index 0.
                    game.Run(OpenSettings, "type AimSensitivity 0.8", "press SettingsPanel OnNextPressed", "press SettingsPanel OnNextPressed",
                        "type SoundVolume 0.3", "type MusicVolume 0.6");
                    Assert.Equal("LOW", Game.TextOf("GraphicsQualityText"));

                    // Going to the home screen triggers the save; the wait gives the request time
                    // to reach the server.
                    game.Run("press ScreenManager GoOnHomeScreen", "wait 1");
                    var saved = ServerSettings(game);
                    Assert.Equal(0.8f, (float)saved["mouseSenstivity"]);
                    Assert.Equal(0, (int)saved["currentGfxIndex"]);
                    Assert.Equal(0.3f, (float)saved["gameSoundValue"]);

                    // The restart reuses the same prefs file, so the sliders must come back at 0.8
                    // and 0.6 and the graphics label at LOW.
                    game.Run("restart", "wait 2", OpenSettings);
                    Assert.Equal("LOW", Game.TextOf("GraphicsQualityText"));
                    Assert.Equal(0.8f, GameObject.Find("AimSensitivity").GetComponent<UnityEngine.UI.Slider>().value);
                    Assert.Equal(0.6f, GameObject.Find("MusicVolume").GetComponent<UnityEngine.UI.Slider>().value);
                }
            }
            finally { File.Delete(prefs); }
        }

        [Fact]
        public void Linking_Facebook_is_retried_when_cancelled_and_moves_the_guest_to_a_new_accounts_email()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                var guest = PlayerPrefs.GetString("email_ID");
                // No Facebook test user is set yet, so the link fails, the retry popup appears and
                // the guest id stays.
                game.Run(OpenSettings, "press SettingsPanel OnFBSyncBtnClick", "wait 1");
                Assert.True(Game.Shown("RetryDataSyncPopup"));
                Assert.Equal(guest, PlayerPrefs.GetString("email_ID"));

                // With a test user set, the retry succeeds: the guest's record is removed from the
                // server, one is kept under the Facebook email, and the flags switch to registered
                // and non-guest.
                FB.SetTestUserForTest("1001", "Ann", "Lee", "ann@example.org");
                game.Run("press SettingsPanel OnRetryFBSyncBtnClick", "wait 1");

                Assert.Equal("ann@example.org", PlayerPrefs.GetString("email_ID"));
                Assert.Equal(1, PlayerPrefs.GetInt("register"));
                Assert.Equal(0, PlayerPrefs.GetInt("guestUser"));
                Assert.Null(game.Server.Find(guest));
                Assert.NotNull(game.Server.Find("ann@example.org"));
                Assert.True(Game.Shown("FacebookConnected"));
            }
        }

        [Fact]
        public void A_link_the_server_cannot_complete_leaves_a_guest_who_can_link_again()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                FB.SetTestUserForTest("1003", "Lee", "Ray", "lee@example.org");
                // The server is disposed before linking, so the link cannot complete; after going
                // home and back the player is still a guest and the connect button is offered
                // again.
                game.Server.Dispose();
                game.Run(OpenSettings, "press SettingsPanel OnFBSyncBtnClick", "wait 1");
                Assert.True(Game.Shown("RetryDataSyncPopup"));

                game.Run("press ScreenManager GoOnHomeScreen", "wait 1", OpenSettings);
                Assert.Equal(1, PlayerPrefs.GetInt("guestUser"));
                Assert.True(Game.Shown("FacebookConnect"));
                Assert.False(Game.Shown("FacebookConnected"));
            }
        }

        [Fact]
        public void Linking_an_account_that_has_data_offers_both_directions_and_each_brings_its_side_over()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                var account = "kim@example.org";
                // The account is registered and given Gold 7777 before linking, so the link meets
                // existing data and must show SyncDataPopup instead of linking straight away.
                game.Server.SetProfileValue(RegisterAccount(game, account), "Gold", "7777");
                FB.SetTestUserForTest("1002", "Kim", "Park", account);

                game.Run(OpenSettings, "press SettingsPanel OnFBSyncBtnClick", "wait 1");
                Assert.True(Game.Shown("SyncDataPopup"));
                game.Run("press SettingsPanel SyncServerDataToLocal", "wait 1");
                Assert.Equal(7777, DataManager.instance.playerProfile.Gold);
                Assert.Equal(account, PlayerPrefs.GetString("email_ID"));

                // Changing local gold and then choosing local-to-server must overwrite the server
                // profile's Gold with 1234.
                DataManager.instance.playerProfile.Gold = 1234;
                game.Run("press SettingsPanel OnFBSyncBtnClick", "wait 1", "press SettingsPanel SyncLocalDataToServer", "wait 1");
                Assert.Equal(1234, (int)JObject.Parse(game.Server.Find(account).playerProfile)["Gold"]);
            }
        }

        /// <summary>Makes the server know the account, as a registration from another device of its owner does.</summary>
        static string RegisterAccount(Game game, string email)
        {
            // Posts the encrypted email as the "email" form field and polls every 5 ms until the
            // request is done, with no timeout, then fails the test on any error and returns the
            // email so the call can be nested.
            var form = new WWWForm();
            form.AddField("email", UnityUtility.EncryptData(email));
            var www = new WWW("http://gameserver.example/api/v1/player/register", form);
            while (!www.isDone) System.Threading.Thread.Sleep(5);
            Assert.Null(www.error);
            return email;
        }

        [Fact]
        public void The_language_cycles_both_ways_with_wrap_around_and_is_kept_in_the_settings()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                // From the starting language one Previous press must show FRANCAIS, and two Next
                // presses from there show ESPANOL, whose id 1 is also in playerSettings.
                game.Run(OpenSettings, "press LanguageSetting OnPreviousPressed");
                Assert.Equal("FRANCAIS", Game.TextOf("LanguageText"));
                game.Run("press LanguageSetting OnNextPressed", "press LanguageSetting OnNextPressed");
                Assert.Equal("ESPANOL", Game.TextOf("LanguageText"));
                Assert.Equal(1, DataManager.instance.playerData.playerSettings.selectedLanguage.id);
            }
        }
    }
}
