/*
 * Advances the player's missions after a gameplay event. Each of the first three entries in the
 * mission data is checked against the event type and its dependency (game mode, map or weapon id).
 * Matching missions have their progress counted up, and one that reaches its target is marked
 * completed and announced through a static event. After the three checks the mission data is
 * posted to the server on every call, whether or not any mission changed.
 */
using System;
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.Player.Data;

public class MissonManager
{
    private PlayerMissionData missionData;
    private PlayerData playerData;
    public MissonManager(PlayerMissionData missionData, PlayerData playerData)
    {
        this.missionData = missionData;
        this.playerData = playerData;
    }

    public static event Action<GameDataType> SendMsgOnMissionCompletion;

    /// <summary>
    /// Expects playerMissions to hold at least three entries; score is only used by Score missions.
    /// </summary>
    public void UpdateMissionStatus(MissionType missionType, string gameModeId, string mapId, string weaponeId, int score = 0)
    {
        UpdateMission(missionData.playerMissions[0], missionType, gameModeId, mapId, weaponeId, score);
        UpdateMission(missionData.playerMissions[1], missionType, gameModeId, mapId, weaponeId, score);
        UpdateMission(missionData.playerMissions[2], missionType, gameModeId, mapId, weaponeId, score);
        GameManager.instance.PostMissionDataOnServer();
    }

    private void UpdateMission(PlayerMission mission, MissionType missionType, string gameModeId, string mapId, string weaponeId, int score)
    {
        if (mission.Completed)
        {
            return;
        }

        if (mission.MissionType != missionType)
        {
            return;
        }

        if (!CheckMissionDependant(mission.MissionDependant, gameModeId, mapId, weaponeId))
        {
            return;
        }

        // Score missions add the given points, so 40 and then 70 toward a total of 100 completes
        // on the second call; every other type counts one per event.
        if (mission.MissionType == MissionType.Score)
        {
            mission.CurrentCompleted += score;
        }
        else
        {
            mission.CurrentCompleted++;
        }

        if (mission.CurrentCompleted >= mission.TotalToComplete)
        {
            OnMissionCompleted(mission);
        }
    }

    private bool CheckMissionDependant(MissionDependant missionDependent, string gameModeId, string mapId, string weaponeId)
    {
        switch (missionDependent.mDType)
        {
            case MissionDependantType.GameMode:
                return missionDependent.mDTypeId == gameModeId;
            case MissionDependantType.Map:
                return missionDependent.mDTypeId == mapId;
            case MissionDependantType.Weapon:
                return missionDependent.mDTypeId == weaponeId;
        }

        // Dependency types not listed above never match, so missions with them never progress.
        return false;
    }

    private void OnMissionCompleted(PlayerMission mission)
    {
        mission.Completed = true;
        SendMsgOnMissionCompletion?.Invoke(GameDataType.Mission);
    }
}
