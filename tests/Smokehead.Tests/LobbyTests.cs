/*
 * Drives the lobby from the profile scene through typed commands and checks the room the player
 * ends up in and the map scene that loads. Each test starts a fresh game with the server running
 * and a registered player, then adds rooms held by other players to the Photon cloud before
 * acting. A test ends by reading `PhotonNetwork.room`, `Engine.ActiveScene` or which popup is
 * active. A test that needs two starting states opens two games one after the other, because the
 * engine world is shared by the whole process.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The lobby's jobs: quick match, create a room, the room list, a private room, a connection lost while loading.</summary>
    public class LobbyTests
    {
        /// <summary>
        /// Starts a game with the server running and registers Bob, which leaves the profile
        /// scene's lobby open for the test's commands.
        /// </summary>
        static Game EnterLobby()
        {
            var game = new Game(withServer: true);
            game.EnterProfile();
            return game;
        }

        static Room OtherPlayersRoom(string name, string map, MPGameType mode, int players, byte max)
        {
            // The map name goes under both "MI" and "MN" and the mode goes under "GT" as a byte,
            // which is the form the room asserts compare against. `players` of `max` sets how full
            // the room looks, so 4 of 4 gives a full room.
            return PhotonNetwork.Cloud.AddRoom(name, max, players, new Hashtable { { "MI", map }, { "MN", map }, { "GT", (byte)mode } }, new[] { "MN", "GT" });
        }

        [Fact]
        public void A_quick_match_spends_energy_joins_a_matching_room_or_makes_one_and_loads_its_map()
        {
            // With the default mode, one map step selects Nuke. Alpha is a TeamFlag room, so it
            // does not match, and the quick match creates a new death match room on Nuke instead
            // of joining Alpha.
            using (var game = EnterLobby())
            {
                OtherPlayersRoom("Alpha", "Nuke", MPGameType.TeamFlag, 2, 8);
                game.Run("toggle QuickMatchButton on", "press QuickMatchPopUp SelectNextMap", "press QuickMatchPopUp JoinQuickStartGame", "wait 1");
                // The server started with 10 energy and the quick match cost one, which leaves 9.
                Assert.Equal(9, Game.ServerEnergy());
                Assert.Equal("Nuke", Engine.ActiveScene);
                Assert.NotEqual("Alpha", PhotonNetwork.room.name);
                Assert.Equal((byte)MPGameType.DeathMatch, PhotonNetwork.room.customProperties["GT"]);
            }
            // A second game, because the first test's room and scene must not carry over into this
            // one.
            using (var game = EnterLobby())
            {
                OtherPlayersRoom("Alpha", "Nuke", MPGameType.TeamFlag, 2, 8);
                // Two mode steps after death match select TeamFlag. That mode and Nuke now match
                // Alpha, so the quick match joins Alpha instead of creating a room.
                game.Run("toggle QuickMatchButton on", "press QuickMatchPopUp SelectNextGameMode", "press QuickMatchPopUp SelectNextGameMode",
                    "press QuickMatchPopUp SelectNextMap", "press QuickMatchPopUp JoinQuickStartGame", "wait 1");
                Assert.Equal("Alpha", PhotonNetwork.room.name);
                Assert.Equal("Nuke", Engine.ActiveScene);
            }
        }

        [Fact]
        public void A_created_room_carries_its_options_and_an_empty_name_is_refused()
        {
            using (var game = EnterLobby())
            {
                // Pressing create before a name is typed must show the invalid-name popup and join
                // no room.
                game.Run("toggle CreateRoomButton on", "press CreateRoomPopUp CreateOrJoinRoom");
                Assert.True(Game.Shown("INVALID_MAP_NAMEPopup"));
                Assert.Null(PhotonNetwork.room);

                // One mode step selects TeamEliminationMatch and the toggle picks AirBase. The
                // next room type makes the room hidden, and one step down on max players gives 8.
                game.Run("type RoomNameInput MyRoom", "press CreateRoomPopUp SelectNextGameMode", "toggle TeamEliminationMatchAirBaseToggle on",
                    "press CreateRoomPopUp SelectNextRoomType", "press CreateRoomPopUp SelectPreviousMaxPlayers", "press CreateRoomPopUp CreateOrJoinRoom", "wait 1");
                var room = PhotonNetwork.room;
                Assert.Equal("MyRoom", room.name);
                Assert.Equal(8, room.maxPlayers);
                Assert.False(room.visible);
                Assert.Equal("AirBase", room.customProperties["MI"]);
                Assert.Equal((byte)MPGameType.TeamEliminationMatch, room.customProperties["GT"]);
                Assert.Equal("AirBase", Engine.ActiveScene);
                // The room list stays empty because the room just created is not visible.
                Assert.Empty(PhotonNetwork.GetRoomList());
            }
        }

        [Fact]
        public void The_room_list_shows_other_players_rooms_joins_one_and_refuses_a_full_one()
        {
            using (var game = EnterLobby())
            {
                OtherPlayersRoom("Alpha", "Nuke", MPGameType.TeamFlag, 3, 8);
                OtherPlayersRoom("Crowded", "Inferno", MPGameType.DeathMatch, 4, 4);
                // The wait runs one second before the room list is opened, after the two rooms are
                // added.
                game.Run("wait 1", "toggle GameListButton on");
                Assert.Equal("Alpha", Game.TextOf("RoomItem.gameName"));
                Assert.Equal("3/8", Game.TextOf("RoomItem.playerCount"));
                Assert.Equal("Nuke", Game.TextOf("RoomItem.mapname"));
                Assert.Equal("TeamFlag", Game.TextOf("RoomItem.gameMode"));

                // RoomItem#1 is the Crowded room at 4/4, so clicking it must show the max-players
                // popup and leave the player outside any room.
                game.Run("press RoomItem#1 OnPointerClick click");
                Assert.True(Game.Shown("MAX_PLAYER_REACHEDPopup"));
                Assert.Null(PhotonNetwork.room);

                game.Run("press RoomItem#0 OnPointerClick click", "wait 1");
                Assert.Equal("Alpha", PhotonNetwork.room.name);
                Assert.Equal("Nuke", Engine.ActiveScene);
            }
        }

        [Fact]
        public void A_private_room_is_joined_by_name_its_match_starts_and_an_unknown_name_shows_the_join_failed_popup()
        {
            using (var game = EnterLobby())
            {
                // No room is named Nobody, so joining by that name must fail and show the
                // join-failed popup.
                game.Run("toggle PrivateRoomButton on", "type PrivateRoomNameInput Nobody", "press PrivateRoomScreen OnRoomJoinPressed", "wait 1");
                Assert.True(Game.Shown("ROOM_JOIN_FAILEDPopup"));
            }
            using (var game = EnterLobby())
            {
                OtherPlayersRoom("Secret", "Terminal", MPGameType.DeathMatch, 1, 4);
                game.Run("toggle PrivateRoomButton on", "type PrivateRoomNameInput Secret", "press PrivateRoomScreen OnRoomJoinPressed", "wait 1");
                Assert.Equal("Secret", PhotonNetwork.room.name);
                Assert.Equal("Terminal", Engine.ActiveScene);

                // Going through ready, tap to play and pause inside the joined room must not log a
                // crash, and the local player must be alive afterwards.
                game.Run("press LoadingPanel OnReadyButtonClick", "press SpawnPanel OnTapToPlay", "press GameTimerPanel OnPausePressed");
                Assert.Empty(UnityEngine.CrashLog.CrashReporting.reports);
                Assert.True(GameManager.instance.playerController.IsAlive);
                Assert.Contains("Secret1", game.Output.ToString());
            }
        }

        [Fact]
        public void A_connection_lost_while_loading_goes_back_to_the_profile_scene_with_the_disconnected_popup()
        {
            using (var game = EnterLobby())
            {
                OtherPlayersRoom("Alpha", "Nuke", MPGameType.TeamFlag, 1, 8);
                // The connection is dropped right after the join is requested and before the
                // one-second wait, so the loss happens while the map is still loading.
                game.Run("toggle PrivateRoomButton on", "type PrivateRoomNameInput Alpha", "press PrivateRoomScreen OnRoomJoinPressed", "photon drop", "wait 1");
                Assert.Equal("PlayerProfile", Engine.ActiveScene);
                Assert.True(Game.Shown("DISCONECTEDPopup"));
            }
        }
    }
}
