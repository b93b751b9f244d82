/*
 * Fills the player's end-of-match screen whenever it is enabled. The player's experience, kills,
 * deaths, mission percentages, achievement count and special-kill tallies come from currentGame,
 * and a best-player block is filled from GameManager.GetBestPlayerInMatch. Numbers become text
 * through concatenation with an empty string, while the mission strings come ready-made from
 * currentGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGameResultUI : MonoBehaviour
{
    public Text earnedExp;
    public Text kills;
    public Text death;

    public Text missionAResult;
    public Text missionBResult;
    public Text missionCResult;

    public Text achivement;
    public Text headShot;
    public Text longShot;
    public Text doubleKills;
    public Text rageKills;

    public Text bestPlayerName;
    public Image bestPlayerKillsign;
    public Image bestPlayerRank;
    public Text bestPlayerEarnedExp;
    public Text bestPlayerKills;
    public Text bestPlayerDeaths;

    public CurrentGame currentGame;

    void OnEnable()
    {
        SetData();
    }

    public void SetData()
    {
        // The earned-experience label shows currentGame.totalScore.
        earnedExp.text = string.Empty + currentGame.totalScore;
        kills.text = string.Empty + currentGame.totalKills;
        death.text = string.Empty + currentGame.totalDeaths;

        missionAResult.text = currentGame.MissionOneCompletedPercentage();
        missionBResult.text = currentGame.MissionTwoCompletedPercentage();
        missionCResult.text = currentGame.MissionThreeCompletedPercentage();

        achivement.text = string.Empty + currentGame.noAchivementComplete + " Completed";
        headShot.text = string.Empty + currentGame.totalHeadshot;
        longShot.text = string.Empty + currentGame.totalLongShot;
        doubleKills.text = string.Empty + currentGame.doubleKill;
        rageKills.text = string.Empty + currentGame.rageKill;

        PlayerInfo bestPlayer = GameManager.instance.GetBestPlayerInMatch();

        bestPlayerName.text = string.Empty + bestPlayer.name;

        // The kill sign is found in two steps: KillSignData maps the player's killSignId to a
        // kill-sign entry, and that entry's id, turned into a string, is the key for the sprite in
        // the KillSign list.
        bestPlayerKillsign.sprite = DataManager.instance.objectManager.GetSprite(TypeOfList.KillSign, GameManager.instance.KillSignData.GetKillSign(bestPlayer.killSignId).id + string.Empty);
        // The rank image comes from the entry RankData returns for the player's rankId.
        bestPlayerRank.sprite = GameManager.instance.RankData.CurrentRank(bestPlayer.rankId).image;

        // As for the player, the best player's score fills the earned-experience label.
        bestPlayerEarnedExp.text = string.Empty + bestPlayer.score;
        bestPlayerKills.text = string.Empty + bestPlayer.kills;
        bestPlayerDeaths.text = string.Empty + bestPlayer.deaths;
    }
}
