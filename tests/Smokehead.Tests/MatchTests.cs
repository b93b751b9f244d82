/*
 * Plays through a match scene reached by a quick match on Terminal, from the loading card to the
 * exit back to the profile scene. `EnterMatch` chooses the mode by how many times it steps forward
 * from death match. One step gives team elimination and two steps give the flag mode, as the
 * asserts show. Other players are added with `photon join NAME TEAM` commands, and time passes
 * only through `wait`, so each test's waits set when the round starts, runs and ends. Each result
 * is checked in the scene's panels, in the room's custom properties, in the local player's info,
 * or in the server's stored profile read through `ServerProfile`.
 */
using System.Linq;
using Mirinia.Smokehead.Player;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The match scene's flow: the loading card, the team choice, the spawn, the round on the master's clock, game over, the next round and the way out.</summary>
    public class MatchTests
    {
        /// <summary>A quick match of the mode that many steps after death match, on Terminal.</summary>
        static Game EnterMatch(int modeSteps = 0)
        {
            // The server must run, because the quick match spends energy there and the end of the
            // round posts the profile to it.
            var game = new Game(withServer: true);
            game.EnterProfile();
            game.Run("toggle QuickMatchButton on");
            for (int i = 0; i < modeSteps; i++) game.Run("press QuickMatchPopUp SelectNextGameMode");
            // The two-second wait lets the map scene load before the test reads its panels.
            game.Run("press QuickMatchPopUp JoinQuickStartGame", "wait 2");
            return game;
        }

        static JObject ServerProfile(Game game)
        {
            // Parses the profile JSON that the server holds for the current player's email, so a
            // test can read counters that were posted at the end of a round.
            return JObject.Parse(game.Server.Find(PlayerPrefs.GetString("email_ID")).playerProfile);
        }

        [Fact]
        public void The_map_opens_on_its_loading_card_and_ready_leads_to_the_spawn_or_the_team_choice()
        {
            using (var game = EnterMatch())
            {
                Assert.Equal("Terminal", Game.TextOf("MapName"));
                Assert.Equal("Get 5 head shots with the AK-47", Game.TextOf("MissionText0"));
                game.Run("press LoadingPanel OnReadyButtonClick");
                Assert.True(Game.Shown("SpawnPanel"));
                Assert.False(Game.Shown("LoadingPanel"));
            }
            using (var game = EnterMatch(modeSteps: 1))
            {
                game.Run("press LoadingPanel OnReadyButtonClick");
                Assert.True(Game.Shown("SelectTeamPanel"));
                // Team 1 is the bad side. With no other players, either side can be chosen, and
                // choosing one leads to the spawn panel.
                game.Run("press SelectTeamPanel OnSelectTeam 1", "wait 1");
                Assert.True(Game.Shown("SpawnPanel"));
                Assert.Equal(PlayerExtension.Team.bad, JsonConvert.DeserializeObject<PlayerInfo>(PhotonNetwork.player.GetLocalInfo()).team);
            }
        }

        [Fact]
        public void A_team_that_leads_by_three_or_has_four_players_cannot_be_chosen_and_the_other_stays_open()
        {
            using (var game = EnterMatch(modeSteps: 1))
            {
                // Three players join the good side, which is team A and index 0. The good side
                // then leads by three, so it shows as overpowered and choosing it keeps the team
                // panel open.
                game.Run("photon join Ann good", "photon join Cy good", "photon join Dee good", "wait 1", "press LoadingPanel OnReadyButtonClick");
                Assert.True(Game.Shown("teamAOverPowered"));
                Assert.False(Game.Shown("teamBOverPowered"));
                game.Run("press SelectTeamPanel OnSelectTeam 0");
                Assert.True(Game.Shown("SelectTeamPanel"));

                // Good now has four and bad has two. The lead is only two, so the overpowered mark
                // goes away, but four players still block the good side while the bad side stays
                // open.
                game.Run("photon join Eve good", "photon join Fay bad", "photon join Gus bad", "wait 1");
                Assert.False(Game.Shown("teamAOverPowered"));
                game.Run("press SelectTeamPanel OnSelectTeam 0");
                Assert.True(Game.Shown("SelectTeamPanel"));
                game.Run("press SelectTeamPanel OnSelectTeam 1", "wait 1");
                Assert.True(Game.Shown("SpawnPanel"));
                Assert.Equal(PlayerExtension.Team.bad, JsonConvert.DeserializeObject<PlayerInfo>(PhotonNetwork.player.GetLocalInfo()).team);
            }
        }

        [Fact]
        public void Tap_to_play_creates_the_player_at_a_spawn_point_of_its_side_with_the_loadout()
        {
            using (var game = EnterMatch(modeSteps: 1))
            {
                game.Run("press LoadingPanel OnReadyButtonClick", "press SelectTeamPanel OnSelectTeam 0", "press SpawnPanel OnTapToPlay", "wait 1");
                var player = Object.FindObjectOfType<PlayerController>();
                Assert.True(player.PhotonView.isMine);
                Assert.Equal(PlayerExtension.Team.good, PhotonNetwork.player.GetPlayerTeam());
                // The spawn position must be one of the good side's spawn points, read from the
                // scene's team elimination component.
                Assert.Contains(player.transform.position, GameObject.Find("SpawnPoints").GetComponent<GameTeamEliminationMatch>().goodPlayerSpawnPoints.Select(p => p.transform.position));
                Assert.Equal(new[] { "AK47(Clone)", "Glock(Clone)", "Kukri(Clone)", "DigiGrenade(Clone)" }, player.playerHandsArray.Select(h => h.name));
                // The ammo text holds the magazine count and the reserve count on two lines.
                Assert.Equal("30\n90", Game.TextOf("ammoText"));
                Assert.Equal("100", Game.TextOf("healthText"));
                Assert.True(Game.Shown("GameTimerPanel") && Game.Shown("MiniMapPanel") && !Game.Shown("SpawnPanel"));
            }
        }

        [Fact]
        public void The_master_starts_the_round_when_a_second_player_is_in_the_timer_runs_and_pause_returns_to_play()
        {
            using (var game = EnterMatch())
            {
                game.Run("press LoadingPanel OnReadyButtonClick", "press SpawnPanel OnTapToPlay", "wait 1");
                // With only the local player in the room, the master leaves the room's "GS"
                // property at Waiting.
                Assert.Equal(GameState.Waiting, PhotonNetwork.room.customProperties["GS"]);
                // A second player joining within the start's delay starts no second round.
                game.Run("photon join Ann none", "wait 1", "photon join Cy none", "wait 1.5");
                Assert.Equal(GameState.Running, PhotonNetwork.room.customProperties["GS"]);
                // The round start value "RS" is kept so the test can check that it does not change
                // after the third player joins.
                var roundStart = PhotonNetwork.room.customProperties["RS"];
                game.Run("wait 1");
                Assert.Equal(roundStart, PhotonNetwork.room.customProperties["RS"]);
                // The running round shows the respawn panel, and pressing it is what brings back
                // the input and the timer that is checked next.
                Assert.True(Game.Shown("RespawnPanel"));
                game.Run("press RespawnPanel OnRespawnClick", "wait 2");
                var timer = Game.TextOf("gameTimer");
                game.Run("wait 2");
                // Two seconds apart, the timer text must differ, which shows the clock is
                // counting.
                Assert.NotEqual(timer, Game.TextOf("gameTimer"));

                game.Run("press GameTimerPanel OnPausePressed");
                Assert.True(Game.Shown("PausePanel") && !Game.Shown("InputPanel"));
                game.Run("press PausePanel OnSettingsPressed", "press SettingsPanel OnBackPressed", "press PausePanel OnResumePressed");
                Assert.True(Game.Shown("InputPanel") && !Game.Shown("PausePanel"));
                // Only one round has started, so the death match counter is 1.
                Assert.Equal(1, DataManager.instance.playerProfile.TotalDeathMatchPlayed);
            }
        }

        [Fact]
        public void A_team_round_without_a_lead_is_a_tie_won_by_neither_side_and_the_results_list_each_side_and_the_spectators()
        {
            using (var game = EnterMatch(modeSteps: 2))
            {
                // Bob picks side 1, Ann joins the good side and Cy joins as a spectator. Nobody
                // scores, so when the round runs out after the waits, neither side leads.
                game.Run("press LoadingPanel OnReadyButtonClick", "press SelectTeamPanel OnSelectTeam 1", "press SpawnPanel OnTapToPlay",
                    "photon join Ann good", "photon join Cy none", "wait 4", "press RespawnPanel OnRespawnClick", "wait 12");
                Assert.Equal("Tie", Game.TextOf("badTeamResult"));
                // A tie counts as no flag win for the local player.
                Assert.Equal(0, DataManager.instance.playerProfile.TotalFlagMatchWon);
                // Returns the name text under a result row, or null if that row is not in the
                // scene.
                string Row(string name) => GameObject.Find(name)?.transform.Find("name").GetComponent<UnityEngine.UI.Text>().text;
                Assert.Equal(("Ann", "Bob", "Cy"), (Row("GoodResultRow0"), Row("BadResultRow0"), Row("SpectatorResultRow0")));
            }
        }

        [Fact]
        public void At_time_out_the_results_show_the_profile_is_posted_and_the_next_round_costs_energy_or_exit_goes_home()
        {
            using (var game = EnterMatch())
            {
                // The game time is noted before ready, so that it gives the upper bound for the
                // play time checked at the end.
                var ready = Time.time;
                game.Run("press LoadingPanel OnReadyButtonClick", "press SpawnPanel OnTapToPlay", "photon join Ann none", "wait 4", "press RespawnPanel OnRespawnClick", "wait 12");
                Assert.True(Game.Shown("GameOverPanel") && Game.Shown("YourResult") && Game.Shown("GameResult"));
                // Bob is the only one who played, so he is named best player. The server's profile
                // already counts one death match played.
                Assert.Equal("Bob", Game.TextOf("bestPlayerName"));
                Assert.Equal(1, (int)ServerProfile(game)["TotalDeathMatchPlayed"]);

                // Thirty-one seconds after game over, the restart panel offers a new round for 1
                // energy.
                game.Run("wait 31");
                Assert.True(Game.Shown("RestartPanel"));
                Assert.Equal("1", Game.TextOf("energyRequired"));
                game.Run("press RestartPanel OnTapToPlay", "wait 1");
                // Energy was 10, the quick match took it to 9 and the restart took it to 8.
                Assert.Equal(8, Game.ServerEnergy());
                Assert.True(Game.Shown("InputPanel"));
                Assert.Equal(2, DataManager.instance.playerProfile.TotalDeathMatchPlayed);

                game.Run("press GameTimerPanel OnPausePressed", "press PausePanel OnExitPressed", "wait 2");
                Assert.Equal("PlayerProfile", Engine.ActiveScene);
                Assert.Equal(2, (int)ServerProfile(game)["TotalDeathMatchPlayed"]);
                // The recorded play time must be at least 40 seconds and no more than the time
                // that has passed since ready.
                Assert.InRange(DataManager.instance.playerProfile.TotalTimeDeathMatchPlayed, 40f, Time.time - ready);
            }
        }
    }
}
