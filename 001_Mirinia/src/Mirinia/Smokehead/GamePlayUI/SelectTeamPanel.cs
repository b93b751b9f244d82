/*
 * Drives the team-choice screen. It recounts players when it opens and whenever PUN reports a
 * join, a leave or a player property change. It then marks each of the two teams as over-powered
 * or full, shows a server-full notice and the spectator count, and refuses picks of a blocked
 * team. teamA is fed the good-team counts and teamB the bad-team counts. A successful pick raises
 * SELECT_TEAM with the matching team and increments a selection counter in the player profile.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class SelectTeamPanel : PanelBase
    {
        #region INSPECTOR_VAR
        
        [SerializeField]
        private Text spectatorText;

        [SerializeField]
        private GameObject serverFull;

        [SerializeField]
        private Team teamA;

        [SerializeField]
        private Team teamB;

        /// <summary>
        /// Limits: 8 players across both teams and 4 per team; spectators count toward neither.
        /// </summary>
        private string overPoweredText = "Team is over powered";

        private int maxNoOfPlayers = 8;

        private int maxNoOfPlayersInOneTeam = 4;

        /// <summary>
        /// Team is a struct, so SetTeam takes it by ref; without ref, its updates would land on a
        /// copy and the flags read by OnSelectTeam would never change.
        /// </summary>
        [System.Serializable]
        private struct Team
        {
            public int id;
            public int noOfPlayers;

            public bool isOverPowered;
            public bool isFull;

            public Text noOfPlayersText;

            public Text overPowerText;
            public GameObject overPowerParentObj;
        }

        #endregion //INSPECTOR_VAR
       
        private void OnEnable()
        {
            SetTeamData();
        }

        public void OnSelectTeam(int teamID)
        {
            // An id that matches neither team does nothing; if both ids are equal, only teamA is
            // checked.
            if (teamA.id == teamID)
            {
                if (teamA.isOverPowered || teamA.isFull)
                {
                    return;
                }
                       
                // The event is raised before the profile counter is incremented, and only when the
                // pick is allowed.
                InvokeEvent(UIActionType.SELECT_TEAM, PlayerExtension.Team.good);
                DataManager.instance.playerProfile.protectorSelectionCount++;
            }
            else if(teamB.id == teamID)
            {
                if (teamB.isOverPowered || teamB.isFull)
                {
                    return;
                }

                InvokeEvent(UIActionType.SELECT_TEAM, PlayerExtension.Team.bad);
                DataManager.instance.playerProfile.predatorSelectionCount++;
            } 
        }

        #region PHOTON_METHODS

        void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            SetTeamData();
        }

        void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            SetTeamData();
        }

        void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
        {
            SetTeamData();
        }

        void SetTeamData()
        {

            // Called first, so the three totals read next come from a fresh count.
            GameManager.instance.multiPlayerServer.SetUpTotalPlayersItem();
            int noOfGoodPlayers = GameManager.instance.multiPlayerServer.TotalGoodPlayers;
            int noOfBadPlayers = GameManager.instance.multiPlayerServer.TotalBadPlayers;
            int noOfSpec = GameManager.instance.multiPlayerServer.TotalSpectrators;

            SetTeam(ref teamA, noOfGoodPlayers, noOfBadPlayers);
            // Each team is compared against the other: with 4 good and 1 bad, teamA is
            // over-powered and full, and teamB is neither.
            SetTeam(ref teamB, noOfBadPlayers, noOfGoodPlayers);

            if (IsServerFull(noOfGoodPlayers, noOfBadPlayers))
            {
                serverFull.SetActive(true);
            }
            else
            {
                serverFull.SetActive(false);
            }
            spectatorText.text = noOfSpec + " Spectators";
        }

        void SetTeam(ref Team team, int noOfPlayersInTeam, int noOfPlayersInOtherTeam)
        {

            team.noOfPlayers = noOfPlayersInTeam;

            team.noOfPlayersText.text =  noOfPlayersInTeam + " Players";

            // Flagged when this team leads by 3 (maxNoOfPlayersInOneTeam - 1), for example 3 against
            // 0; the team behind stays open.
            if (team.noOfPlayers - noOfPlayersInOtherTeam >= maxNoOfPlayersInOneTeam - 1)
            {
                team.overPowerParentObj.SetActive(true);
                team.overPowerText.text = overPoweredText;
                team.isOverPowered = true;

            }
            else
            {
                team.overPowerParentObj.SetActive(false);
                team.isOverPowered = false;
            }

            // True once this team has 4 players.
            team.isFull = (noOfPlayersInTeam >= maxNoOfPlayersInOneTeam);
        }

        bool IsServerFull(int noOfPlayersInTeamA, int noOfPlayersInTeamB)
        {
            // With 4 good and 4 bad the total is 8, so the notice shows; with 4 and 3 it is
            // hidden.
            if (noOfPlayersInTeamA + noOfPlayersInTeamB >= maxNoOfPlayers)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion PHOTON_METHODS
    }
}
