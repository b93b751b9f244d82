/*
 * Checks what the profile scene does after registration: the Photon connection and lobby, the
 * starter pack, the regions, feedback to the server and the back button. Most tests start with the
 * server running and reach the scene with `EnterProfile`. Tests that change the process
 * environment or create a prefs file undo that in `finally`, because later tests share the same
 * process. Results are read from UI text, active objects, `PhotonNetwork` state, `PlayerPrefs` and
 * what the server recorded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The profile scene's jobs: entering the menu, a connection that never answers, regions, feedback, back.</summary>
    public class ProfileSceneTests
    {
        [Fact]
        public void Entering_the_menu_connects_joins_the_lobby_and_offers_the_starter_pack_once()
        {
            using (var game = new Game(withServer: true))
            {
                // `EnterProfile` returns only what was printed during registration and the wait
                // after it, and that includes the connecting status text.
                var printed = game.EnterProfile();

                Assert.Contains("[ConnectingText] Connecting", printed);
                Assert.Equal(PeerState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
                Assert.Equal("EU", Game.TextOf("CurrentRegionText"));
                Assert.False(Game.Shown("LoadingBg"));
                Assert.True(Game.Shown("StarterPack"));

                // Claiming the starter pack sets `NEW_USER` to 1 and hides the pack. It also fills
                // the first three weapon slots with the AK-47, the Glock and the Digi Grenade.
                game.Run("press MainScreen OnStarterClaim", "wait 1");

                Assert.Equal(1, PlayerPrefs.GetInt("NEW_USER"));
                Assert.False(Game.Shown("StarterPack"));
                Assert.Equal(new[] { "AK-47", "Glock", "Digi Grenade" }, new[] { 0, 1, 2 }.Select(i => Game.TextOf("WeaponSlot" + i + "Name")));
            }
        }

        [Fact]
        public void Without_a_lobby_in_10_seconds_the_retry_popup_opens_and_the_connection_can_be_closed()
        {
            // Setting this variable before the game starts makes Photon unreachable. It is cleared
            // in `finally`, so the tests after this one connect normally.
            Environment.SetEnvironmentVariable("SMOKEHEAD_PHOTON_UNREACHABLE", "1");
            try
            {
                using (var game = new Game(withServer: true))
                {
                    game.EnterProfile();
                    Assert.True(Game.Shown("LoadingBg"));
                    // The lobby is not reached within 10 seconds, so the retry popup opens.
                    game.Run("wait 10");
                    Assert.True(Game.Shown("RETRY_CONNECTPopup"));

                    // Closing the connection disconnects Photon and removes the loading
                    // background.
                    game.Run("press LoadingScene CloseConnection");
                    Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
                    Assert.False(Game.Shown("LoadingBg"));
                }
            }
            finally { Environment.SetEnvironmentVariable("SMOKEHEAD_PHOTON_UNREACHABLE", null); }
        }

        [Fact]
        public void Choosing_a_region_saves_it_reconnects_there_reports_it_and_survives_a_restart()
        {
            // `GetTempFileName` creates the file. Deleting it leaves a path with no prefs file, so
            // the game starts with empty prefs that it then saves there.
            var prefs = Path.GetTempFileName();
            File.Delete(prefs);
            try
            {
                using (var game = new Game(withServer: true, playerPrefsFile: prefs))
                {
                    game.EnterProfile();
                    game.Run("press MainScreen ToogleAllRegions");
                    // The region list text is rich text, and the EU entry must show 1 player.
                    Assert.Contains("EU </color><color=white>1</color>", Game.TextOf("RegionEUPlayers"));

                    // Choosing US saves it under `USER_DEFAULT_REGION` and reconnects the peer to
                    // the US cloud region.
                    game.Run("toggle RegionUS on", "wait 1");

                    Assert.Equal("US", PlayerPrefs.GetString("USER_DEFAULT_REGION"));
                    Assert.Equal(CloudRegionCode.us, PhotonNetwork.networkingPeer.CloudRegion);
                    game.Run("press MainScreen ToogleAllRegions");
                    Assert.Contains("US </color><color=white>1</color>", Game.TextOf("RegionUSPlayers"));

                    // The restart reads the same prefs file back in, so US must still be the
                    // current region and the connection region.
                    game.Run("restart", "wait 2");
                    Assert.Equal("US", Game.TextOf("CurrentRegionText"));
                    Assert.Equal(CloudRegionCode.us, PhotonNetwork.networkingPeer.CloudRegion);
                }
            }
            finally { File.Delete(prefs); }
        }

        [Fact]
        public void Feedback_reaches_the_server_with_the_players_id_an_empty_one_is_refused_and_an_unreachable_server_shows_the_error()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                // Sending with an empty input must be refused with a message and must post
                // nothing.
                game.Run("press MainScreen OnHelpScreenClicked", "press HelpScreen OnSendClick", "wait 1");
                Assert.Equal("You need to share some feedback", Game.TextOf("FeedbackResultText"));
                // Wait two seconds after the refusal before typing the real feedback.
                game.Run("wait 2", "type FeedbackInput Great game", "press HelpScreen OnSendClick", "wait 1");

                // The server must have received exactly one message, which carries the text and
                // the player's email.
                var sent = Assert.Single(game.Server.Feedback);
                Assert.Equal("Great game", sent["message"]);
                Assert.Equal(PlayerPrefs.GetString("email_ID"), sent["email"]);
                Assert.Equal("Your feedback is successfully posted.", Game.TextOf("FeedbackResultText"));
                game.Run("wait 2");
                // Two seconds after a successful send, the help screen is closed.
                Assert.False(Game.Shown("HelpScreen"));

                // The server is stopped while the game keeps running, so the next send fails and
                // shows the error text.
                game.Server.Dispose();
                game.Run("press MainScreen OnHelpScreenClicked", "type FeedbackInput Again", "press HelpScreen OnSendClick", "wait 1");
                Assert.Equal("Something went wrong try again", Game.TextOf("FeedbackResultText"));
            }
        }

        [Fact]
        public void Back_opens_the_exit_popup_unless_a_popup_is_open_which_it_closes()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                // With the help screen open, back closes it and does not open the exit popup.
                game.Run("press MainScreen OnHelpScreenClicked", "press TopMenu OnBackButtonClick");
                Assert.False(Game.Shown("HelpScreen"));
                Assert.False(Game.Shown("EXITPopup"));
                game.Run("toggle GameListButton on", "press TopMenu OnBackButtonClick");
                Assert.False(Game.Shown("GameListPopUp"));
                Assert.False(Game.Shown("EXITPopup"));

                // With nothing open, back opens the exit popup.
                game.Run("press TopMenu OnBackButtonClick");
                Assert.True(Game.Shown("EXITPopup"));
            }
        }
    }
}
