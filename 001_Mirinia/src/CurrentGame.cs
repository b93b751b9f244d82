using Mirinia.Smokehead.Player.Data;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The match being played, carried from the loading scene to the map scene and shown on the result
/// pages: its map and mode, the player's counters, the match's overall kills and deaths, the team
/// results and how far the missions got.
/// </summary>
public class CurrentGame : ScriptableObject
{
    [SerializeField] private string mapName;
    [SerializeField] private string gameMode;
    [SerializeField] private PlayerMissionData playerMissionData;

    public int totalKills;
    public int totalScore;
    public int totalDeaths;
    public int totalHeadshot;
    public int totalLongShot;
    public int doubleKill;
    public int trippleKill;
    public int quadKill;
    public int rageKill;
    public int noAchivementComplete;
    public int overAllKill;
    public int overAllDeaths;
    public int goodTeamScore;
    public int badTeamScore;
    public string goodTeamResult;
    public string badTeamResult;
    public float gameDuration;

    public void SetMapName(string mapName)
    {
        this.mapName = mapName;
    }

    public string GetMapName()
    {
        return mapName;
    }

    /// <summary>
    /// The mode's id as missions name it: "0" death match, "1" team elimination, "2" flag match.
    /// </summary>
    public void SetGameMode(string gameMode)
    {
        this.gameMode = gameMode;
    }

    public string GetGameMode()
    {
        return gameMode;
    }

    /// <summary>
    /// A new round: every counter and result back to nothing; the map and mode stay.
    /// </summary>
    public void ResetCurrentGame()
    {
        totalKills = 0;
        totalScore = 0;
        totalDeaths = 0;
        totalHeadshot = 0;
        totalLongShot = 0;
        doubleKill = 0;
        trippleKill = 0;
        quadKill = 0;
        rageKill = 0;
        noAchivementComplete = 0;
        overAllKill = 0;
        overAllDeaths = 0;
        goodTeamScore = 0;
        badTeamScore = 0;
        goodTeamResult = string.Empty;
        badTeamResult = string.Empty;
        gameDuration = 0f;
    }

    /// <summary>
    /// Adds up the kills and deaths of every player of the match: in a team match, of the players
    /// on a team.
    /// </summary>
    public void SetOverAllData(MPGameType gameType)
    {
        overAllKill = 0;
        overAllDeaths = 0;
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
            string localInfo = player.GetLocalInfo();
            if (localInfo == null)
                continue;
            PlayerInfo info = JsonConvert.DeserializeObject<PlayerInfo>(localInfo);
            if (gameType != MPGameType.DeathMatch && info.team != PlayerExtension.Team.good && info.team != PlayerExtension.Team.bad)
                continue;
            overAllKill += info.kills;
            overAllDeaths += info.deaths;
        }
    }

    public string MissionOneCompletedPercentage()
    {
        return MissionCompletedPercentage(0);
    }

    public string MissionTwoCompletedPercentage()
    {
        return MissionCompletedPercentage(1);
    }

    public string MissionThreeCompletedPercentage()
    {
        return MissionCompletedPercentage(2);
    }

    /// <summary>
    /// How much of the mission is done, e.g. "40%"; a mission that overshot its total shows "100%".
    /// </summary>
    private string MissionCompletedPercentage(int index)
    {
        PlayerMission mission = playerMissionData.playerMissions[index];
        int percentage = mission.TotalToComplete <= 0 ? 100 : Mathf.Min(100, mission.CurrentCompleted * 100 / mission.TotalToComplete);
        return percentage + "%";
    }
}
