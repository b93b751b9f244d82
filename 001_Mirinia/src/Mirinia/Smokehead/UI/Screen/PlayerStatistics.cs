/*
 * Fills a column of child statistics bars with numbered, labelled values taken from a player
 * profile. Start gathers the bars once and draws them, and OnEnable redraws them whenever the
 * screen is shown again, so the values stay current. Refresh addresses bars by fixed index, so the
 * display order follows the bars' order in the hierarchy, and at least 25 bars must exist.
 */
using Mirinia.Smokehead.Player.Data;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Screen
{
    public class PlayerStatistics : MonoBehaviour
    {
        #region Public Property
        public RectTransform statisticsContainer;

        #endregion

        #region Private Field
        /// <summary>
        /// Filled in child order by Start, so index 0 is the first bar found under this object.
        /// </summary>
        private StatisticsBar[] statisticsBarList;
        #endregion

        #region Monobehaviour Callback;
        /// <summary>
        /// Must be assigned before Start runs, because Refresh reads it without a null check.
        /// </summary>
        public PlayerProfile playerProfile;
        public int totalNoStates;
        void Start()
        {
            // The default GetComponentsInChildren call skips inactive children, so an inactive bar
            // would move every later stat up one index.
            statisticsBarList = GetComponentsInChildren<StatisticsBar>();
            Referesh();

        }
        private void OnEnable()
        {
            // Unity calls OnEnable before Start on first activation, when the array is still null;
            // the check skips that call and leaves the first draw to Start.
            if (statisticsBarList != null) { Referesh(); }
        }
        #endregion

        #region Public Method
        public void Referesh()
        {
            // Adding the value to string.Empty turns it into text through its ToString, so numbers
            // and enums can share one SetDeta call.
            statisticsBarList[0].SetDeta("1", "Level", string.Empty + playerProfile.CurrentRank);
            statisticsBarList[1].SetDeta("2", "Favorite Team", string.Empty + playerProfile.FavoriteTeam);
            statisticsBarList[2].SetDeta("3", "Total Experiance", string.Empty + playerProfile.TotalExperiance);
            statisticsBarList[3].SetDeta("4", "Total Head Shots", string.Empty + playerProfile.TotalHeadShots);
            statisticsBarList[4].SetDeta("5", "Total Kills", string.Empty + playerProfile.TotalKills);
            statisticsBarList[5].SetDeta("6", "Double Kills", string.Empty + playerProfile.DoubleKills);
            statisticsBarList[6].SetDeta("7", "Triple Kills", string.Empty + playerProfile.TripleKills);
            statisticsBarList[7].SetDeta("8", "Quad Kill", string.Empty + playerProfile.QuadKill);
            statisticsBarList[8].SetDeta("9", "Rage Kills", string.Empty + playerProfile.RageKills);
            statisticsBarList[9].SetDeta("10", "Sucide", string.Empty + playerProfile.SucideKills);
            statisticsBarList[10].SetDeta("11", "Total Death", string.Empty + playerProfile.TotalDeath);
            statisticsBarList[11].SetDeta("12", "Kill Death Ratio", string.Empty + playerProfile.KillDeathRatio);
            statisticsBarList[12].SetDeta("13", "Grenade Kill", string.Empty + playerProfile.GrenadeKill);

            // Time totals are passed through TimeUtility.TimerCountDown before display, unlike the
            // plain counters.
            statisticsBarList[13].SetDeta("14", "Total GamePlay Time", string.Empty + TimeUtility.TimerCountDown(playerProfile.TotalGamePlayTime));
            statisticsBarList[14].SetDeta("15", "Total Match Won", string.Empty + playerProfile.TotalMatchWon);
            statisticsBarList[15].SetDeta("16", "Total Match Played", string.Empty + playerProfile.TotalMatchPlayed);

            statisticsBarList[16].SetDeta("17", "Total Death Match Won", string.Empty + playerProfile.TotalDeathMatchWon);
            statisticsBarList[17].SetDeta("18", "Total Death Match Played", string.Empty + playerProfile.TotalDeathMatchPlayed);
            statisticsBarList[18].SetDeta("19", "Total Time Death Match Played", string.Empty + TimeUtility.TimerCountDown(playerProfile.TotalTimeDeathMatchPlayed));

            statisticsBarList[19].SetDeta("20", "Total Team Match Won", string.Empty + playerProfile.TotalTeamMatchWon);
            statisticsBarList[20].SetDeta("21", "Total Team Match Played", string.Empty + playerProfile.TotalTeamMatchPlayed);
            statisticsBarList[21].SetDeta("22", "Total Time Team Match Played", string.Empty + TimeUtility.TimerCountDown(playerProfile.TotalTimeTeamMatchPlayed));

            statisticsBarList[22].SetDeta("23", "Total Flag Match Won", string.Empty + playerProfile.TotalFlagMatchWon);
            statisticsBarList[23].SetDeta("24", "Tota Flag Match Played", string.Empty + playerProfile.TotaIntelMatchPlayed);
            statisticsBarList[24].SetDeta("25", "Total Time Flag Match Played", string.Empty + TimeUtility.TimerCountDown(playerProfile.TotalTimeIntelMatchPlayed));
        }
        #endregion

        #region Private Method
        #endregion
    }
}
