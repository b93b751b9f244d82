/*
 * Fills the team-match result screen each time it is enabled. The match duration, kills and deaths
 * come from currentGame. The player lists in GameManager.playerInfoPerTeam are split by team into
 * three sets of rows: good into protector rows, bad into predator rows and none into spectator
 * rows. The section holding the spectator rows is shown only when a team-none list exists. Team
 * scores and team results are written last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameResultTeamMatch : MonoBehaviour
{
    #region INSPECTOR_VAR

    public Text gameDuration;
    public Text overAllKills;
    public Text overAllDeaths;

    public CurrentGame currentGame;

    [SerializeField]
    public List<PlayerItemBar> protectorPlayerItemList;

    [SerializeField]
    public List<PlayerItemBar> predatorsPlayerItemList;

    [SerializeField]
    public List<PlayerItemBar> spectratorsPlayerItemList;

    public GameObject spectrators;

    public Text goodTeamScore;
    public Text badTeamScore;

    public Text goodTeamResult;
    public Text badTeamResult;

    #endregion

    void OnEnable()
    {
        // Called ahead of SetData, which then reads currentGame and GameManager.playerInfoPerTeam.
        GameManager.instance.SetCurrentGameOverData();
        SetData();
    }

    public void SetData()
    {
        gameDuration.text = TimeUtility.GetTimeInMinSecs(currentGame.gameDuration);
        overAllKills.text = string.Empty + currentGame.overAllKill;
        overAllDeaths.text = string.Empty + currentGame.overAllDeaths;

        // All rows are hidden first, so rows filled on an earlier showing do not stay visible when
        // a team now has fewer players.
        DisableAllPlayerItems();

        List<PlayerInfo> tempPlayerInfoList;
        // The same out variable is reused for each lookup, and each team's list goes only to its
        // own set of rows.
        if (GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.good, out tempPlayerInfoList))
        {
            EnableRequiredProtectorPlayerItems(tempPlayerInfoList);
        }

        if (GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.bad, out tempPlayerInfoList))
        {
            EnableRequiredPredatorsPlayerItems(tempPlayerInfoList);
        }

        // The lookup also succeeds for an empty list; in that case the spectator section is shown
        // with no rows filled.
        if (GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.none, out tempPlayerInfoList))
        {
            EnableRequiredSpectratorsPlayerItems(tempPlayerInfoList);
            spectrators.SetActive(true);
        }
        else
        {
            spectrators.SetActive(false);
        }

        // Scores and results become text through concatenation with an empty string.
        goodTeamScore.text = string.Empty + currentGame.goodTeamScore;
        badTeamScore.text = string.Empty + currentGame.badTeamScore;

        goodTeamResult.text = string.Empty + currentGame.goodTeamResult;
        badTeamResult.text = string.Empty + currentGame.badTeamResult;
    }

    private void DisableAllPlayerItems()
    {
        for (int index = 0; index < protectorPlayerItemList.Count; index++)
        {
            protectorPlayerItemList[index].DisablePlayerItem();
        }

        for (int index = 0; index < predatorsPlayerItemList.Count; index++)
        {
            predatorsPlayerItemList[index].DisablePlayerItem();
        }

        for (int index = 0; index < spectratorsPlayerItemList.Count; index++)
        {
            spectratorsPlayerItemList[index].DisablePlayerItem();
        }
    }

    private void EnableRequiredProtectorPlayerItems(List<PlayerInfo> playerInfoList)
    {
        for (int index = 0; index < playerInfoList.Count; index++)
        {
            // Rows pair with players by position, so each row list must hold at least as many rows
            // as its team has players.
            protectorPlayerItemList[index].EnablePlayerItem(playerInfoList[index]);
        }
    }

    private void EnableRequiredPredatorsPlayerItems(List<PlayerInfo> playerInfoList)
    {
        for (int index = 0; index < playerInfoList.Count; index++)
        {
            predatorsPlayerItemList[index].EnablePlayerItem(playerInfoList[index]);
        }
    }

    private void EnableRequiredSpectratorsPlayerItems(List<PlayerInfo> playerInfoList)
    {
        for (int index = 0; index < playerInfoList.Count; index++)
        {
            spectratorsPlayerItemList[index].EnablePlayerItem(playerInfoList[index]);
        }
    }
}
