/*
 * Fills the death-match result screen each time it is enabled. The match duration, total kills and
 * total deaths come from currentGame. Every player row is hidden, and then one row is filled for
 * each player listed under team none in GameManager.playerInfoPerTeam.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameResultDeathMatch : MonoBehaviour
{
    public Text gameDuration;
    public Text overAllKills;
    public Text overAllDeaths;

    public CurrentGame currentGame;
   
    [SerializeField]
    public List<PlayerItemBar> playerItemList;

    void OnEnable()
    {
        SetData();
    }

    public void SetData()
    {
        gameDuration.text = TimeUtility.GetTimeInMinSecs(currentGame.gameDuration);
        overAllKills.text = string.Empty + currentGame.overAllKill;
        overAllDeaths.text = string.Empty + currentGame.overAllDeaths;

        DisableAllPlayerItems();
        List<PlayerInfo> tempPlayerInfoList;
        // With no team-none entry, every row stays hidden.
        if (GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.none, out tempPlayerInfoList))
        {
            EnableRequiredPlayerItems(tempPlayerInfoList);
        }
    }

    private void DisableAllPlayerItems()
    {
        for (int index = 0; index < playerItemList.Count; index++)
        {
            playerItemList[index].DisablePlayerItem();
        }
    }

    private void EnableRequiredPlayerItems(List<PlayerInfo> playerInfoList)
    {
        for (int index = 0; index < playerInfoList.Count; index++)
        {
            // Rows pair with players by position, so playerItemList needs at least as many rows as
            // there are players.
            playerItemList[index].EnablePlayerItem(playerInfoList[index]);
        }
    }
}
