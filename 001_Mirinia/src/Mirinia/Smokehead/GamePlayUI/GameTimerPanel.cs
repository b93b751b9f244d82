/*
 * Shows the match clock and a two-number scoreboard, and keeps both current from the multiplayer
 * server and from PUN callbacks. In team modes the two numbers are the good and bad team scores,
 * read from the room's custom properties under the keys GTS and BTS. In death match the first
 * number is the total score from the player manager and the second is the count of players on team
 * none. Start, OnEnable and the player connect and disconnect callbacks refresh the board. Room
 * property changes refresh it only in team modes, and player property changes refresh it only in
 * death match.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class GameTimerPanel : PanelBase
    {
        public Text gameTimer;
        public Text teamGoodName;
        public Text teamBadName;
        public Text teamGoodSocre;
        public Text teamBadScore;

        private int TotalNonePlayers;

        void Start()
        {
            // Start sends every type other than DeathMatch to the team board, while OnEnable
            // handles only the three listed types.
            if (GameManager.instance.GameType == MPGameType.DeathMatch)
            {
                UpdateGameScoreBoardDeathMatch();
            }
            else
            {
                UpdateGameScoreBoardTeamMatch();
            }
        }

        void OnEnable()
        {
            switch (GameManager.instance.GameType)
            {
                case MPGameType.DeathMatch:
                    UpdateGameScoreBoardDeathMatch();
                    break;
                case MPGameType.TeamEliminationMatch:
                case MPGameType.TeamFlag:
                    UpdateGameScoreBoardTeamMatch();
                    break;
            }
        }

        void Update()
        {
            // Only the Running and GameOver states change the clock; in any other state the last
            // text stays.
            if (GameManager.instance.multiPlayerServer.State == GameState.Running)
            {
                gameTimer.text = GameManager.instance.multiPlayerServer.TimeLeftString;
            }
            else if (GameManager.instance.multiPlayerServer.State == GameState.GameOver)
            {
                gameTimer.text = "00:00";
            }
        }

        public void OnPausePressed()
        {
            // Raises PAUSE through the static event shared by all panels.
            InvokeEvent(UIActionType.PAUSE, null);
        }

        /// <summary>
        /// Sets both score labels back to 0 until the next refresh writes them.
        /// </summary>
        public void ResetPanel()
        {
            teamGoodSocre.text = "0";
            teamBadScore.text = "0";
        }

        #region PHOTON METHODS

        void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            switch (GameManager.instance.GameType)
            {
                case MPGameType.DeathMatch:
                    break;
                case MPGameType.TeamEliminationMatch:
                case MPGameType.TeamFlag:
                    UpdateGameScoreBoardTeamMatch();
                    break;
            }
        }

        void UpdateGameScoreBoardTeamMatch()
        {
            // Outside a room nothing changes, and a missing key leaves that score's text as it
            // was. The values are unboxed straight to int, so they must be stored as int.
            if (PhotonNetwork.room != null)
            {
                if (PhotonNetwork.room.customProperties.ContainsKey("GTS"))
                {
                    teamGoodSocre.text = string.Empty + (int)PhotonNetwork.room.customProperties["GTS"];
                }

                if (PhotonNetwork.room.customProperties.ContainsKey("BTS"))
                {
                    teamBadScore.text = string.Empty + (int)PhotonNetwork.room.customProperties["BTS"];
                }
            }
        }

        void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
        {
            switch (GameManager.instance.GameType)
            {
                case MPGameType.DeathMatch:
                    UpdateGameScoreBoardDeathMatch();
                    break;
                case MPGameType.TeamEliminationMatch:
                case MPGameType.TeamFlag:
                    break;
            }
        }

        void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            switch (GameManager.instance.GameType)
            {
                case MPGameType.DeathMatch:
                    UpdateGameScoreBoardDeathMatch();
                    break;
                case MPGameType.TeamEliminationMatch:
                case MPGameType.TeamFlag:
                    UpdateGameScoreBoardTeamMatch();
                    break;
            }
        }

        void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            switch (GameManager.instance.GameType)
            {
                case MPGameType.DeathMatch:
                    UpdateGameScoreBoardDeathMatch();
                    break;
                case MPGameType.TeamEliminationMatch:
                case MPGameType.TeamFlag:
                    UpdateGameScoreBoardTeamMatch();
                    break;
            }
        }

        void UpdateGameScoreBoardDeathMatch()
        {
            // In death match the labels named for the good and bad teams are reused: the first
            // shows the total score and the second the team-none player count, so five players all
            // on team none shows 5.
            teamGoodSocre.text = string.Empty + GameManager.instance.playerManager.GetTotalScore();
            SetUpTotalPlayersItem();
            teamBadScore.text = string.Empty + TotalNonePlayers;
        }

        public void SetUpTotalPlayersItem()
        {
            // The count restarts from zero on each call, so joins and leaves are reflected without
            // double counting.
            TotalNonePlayers = 0;

            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                if (PhotonNetwork.playerList[i].GetPlayerTeam() == PlayerExtension.Team.none)
                {
                    TotalNonePlayers += 1;
                }
            }
        }

        #endregion PHOTON METHODS
    }
}
