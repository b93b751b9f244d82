/*
 * Turns each kill reported with a weapon into stats, mission progress and a UI popup. Three streak
 * trackers (double, triple, quad) advance on every kill, and the popup and missions read their
 * completion flags. Only after that are completed streaks counted into profile, gun and match
 * totals and reset. Each kill ends by storing the updated gun record and posting player data to
 * the server.
 */
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using System;
using UnityEngine;

/// <summary>
/// One streak tracker. contTime is the largest gap allowed between consecutive kills, killCount is
/// the streak length, and previousShootTime is the time of the last recorded kill.
/// </summary>
internal class Kill
{
    public float contTime;
    public float timeToCompare;
    public int killCount;
    public int currentKillCount;
    public KillType killType;
    public bool isCompleted;
    public float previousShootTime;
}

public class GameDataManager
{
    string gameModeId;
    string mapId;
    Kill doubleKill;
    Kill tripleKill;
    Kill quadKill;

    Mirinia.Smokehead.Player.Data.PlayerData playerData;
    CurrentGame currentGame;
    MissonManager missionManager;
    AchivementInGameManager achivementManager;

    public static event Action<GameDataType> ShowUI;

	public GameDataManager(Mirinia.Smokehead.Player.Data.PlayerData playerData,CurrentGame currentGame, MissonManager missionManager,
        AchivementInGameManager achivementManager)
    {
        this.playerData = playerData;
        this.currentGame = currentGame;
        this.missionManager = missionManager;
        this.achivementManager = achivementManager;

        gameModeId = currentGame.GetGameMode();
        mapId = currentGame.GetMapName();
        doubleKill = SetKills(3f, 2, KillType.DoubleKill);
        tripleKill = SetKills(2f, 3, KillType.TripleKill);
        quadKill = SetKills(1.5f, 4, KillType.QuadKill);
    }
    /// <summary>
    /// The allowed gap starts at contTime and the counters start at zero, so the first kill of a
    /// match is compared against time zero.
    /// </summary>
    Kill SetKills(float contTime, int killCount, KillType killType)
    {
        return new Kill { contTime = contTime, timeToCompare = contTime, killCount = killCount, killType = killType };
    }

    void ResetKills(Kill kill)
    {
        kill.timeToCompare = kill.contTime;
        kill.currentKillCount = 0;
        kill.isCompleted = false;
        kill.previousShootTime = 0;
    }
	
    /// <summary>
    /// Counts gaps between kills, so a streak of killCount kills needs killCount-1 short gaps.
    /// Double kill (3 s): kills at t=10 and t=12 give a gap of 2, count 1, completed. A longer gap
    /// resets the tracker, and every call stores the current time as the new start.
    /// </summary>
    void SetDataInKill(Kill kill)
    {
		
        float t = Time.time;
        float timeBwn = t - kill.previousShootTime;
        if (timeBwn <= kill.timeToCompare)
        {
            kill.currentKillCount++;
            if (kill.currentKillCount >= kill.killCount-1)
                kill.isCompleted = true;
        }
        else
        {
            ResetKills(kill);
        }

        kill.previousShootTime = t;
    }

    /// <summary>
    /// Map and mode are re-read on every kill so missions get current values. The streak check must
    /// run before the popup choice, which shows only the highest result in the order quad, triple,
    /// double, long shot, headshot, plain kill.
    /// </summary>
    public void UpdateMissionRelatedToGun(string weaponId, Vector3 hitPoint, bool isHeadShot)
    {
        mapId = currentGame.GetMapName();
        gameModeId = currentGame.GetGameMode();

        GunScriptableData gun = DataManager.instance.GetGun(weaponId);

		GunServerData serverGun = DataManager.instance.playerData.GetGunServerData(weaponId);
        CheckForKills(serverGun);
        if (isHeadShot)
        {
            playerData.PlayerProfile().TotalHeadShots++;
            serverGun.headShot++;
            currentGame.totalHeadshot++;
            missionManager.UpdateMissionStatus(MissionType.HeadShot, gameModeId, mapId, weaponId);
        }

        bool isLongShot = IsLongShot(gun, hitPoint);
        if (isLongShot)
        {
            serverGun.longShot++;
            currentGame.totalLongShot++;
            missionManager.UpdateMissionStatus(MissionType.LongShot, gameModeId, mapId, weaponId);
        }

        if(quadKill.isCompleted)
        {
            ShowUI(GameDataType.QuadKill);
            missionManager.UpdateMissionStatus(MissionType.QuadKill, gameModeId, mapId, weaponId);
        }
        else if(tripleKill.isCompleted)
        {
            ShowUI(GameDataType.TripleKill);
            missionManager.UpdateMissionStatus(MissionType.TripleKill, gameModeId, mapId, weaponId);
        }
        else if(doubleKill.isCompleted)
        {
            ShowUI(GameDataType.DoubleKill);
            missionManager.UpdateMissionStatus(MissionType.DoubleKill, gameModeId, mapId, weaponId);
        }
        else if(isLongShot)
        {
            ShowUI(GameDataType.LongShot);
        }
        else if(isHeadShot)
        {
            Debug.Log("head shot");
            ShowUI(GameDataType.HeadShot);
        }
        else
        {
            ShowUI(GameDataType.Kill);
        }

        // Counted and reset only once the popup and the mission above have read the completion.
        CheckForKillCompletion(serverGun);
		Debug.Log("gun data " + serverGun.headShot);
        serverGun.totalKill++;
        DataManager.instance.playerData.SetGunServerData(serverGun);
        DataManager.instance.serverDataManager.PostPlayerData();
    }

    /// <summary>
    /// Uses the mode and map cached at construction or by the latest kill.
    /// </summary>
    public void OnGameWin()
    {
        missionManager.UpdateMissionStatus(MissionType.WinMatch, gameModeId, mapId, string.Empty);
    }
    /// <summary>
    /// The long-shot threshold is three quarters of the way from MinRange to Range. MinRange 10 and
    /// Range 50 give 10 + 40 × 0.75 = 40, so hits at 40 units or farther count.
    /// </summary>
    bool IsLongShot(GunScriptableData gun, Vector3 hitPoint)
    {
        float playerHitDistance = Vector3.Distance(GameManager.instance.playerController.Position, hitPoint);
        float longShotDistance = gun.MinRange + (gun.Range - gun.MinRange) * 0.75f;
        return playerHitDistance >= longShotDistance;
    }

    void CheckForKills(GunServerData gun)
    {
        SetDataInKill(doubleKill);
        SetDataInKill(tripleKill);
        SetDataInKill(quadKill);
    }

    /// <summary>
    /// Only the highest completed streak is counted. A quad resets all three trackers, and a triple
    /// resets double and triple so the quad chain can continue. A double resets only itself.
    /// </summary>
    void CheckForKillCompletion(GunServerData gun)
    {
        if(quadKill.isCompleted)
        {
            playerData.PlayerProfile().QuadKill++;
            gun.quadKill++;
            currentGame.quadKill++;
            ResetKills(doubleKill);
            ResetKills(tripleKill);
            ResetKills(quadKill);
        }
        else if(tripleKill.isCompleted)
        {
            playerData.PlayerProfile().TripleKills++;
            gun.tripleKill++;
            currentGame.trippleKill++;
            ResetKills(doubleKill);
            ResetKills(tripleKill);
        }
        else if(doubleKill.isCompleted)
        {
            playerData.PlayerProfile().DoubleKills++;
            gun.doubleKill++;
            currentGame.doubleKill++;
            ResetKills(doubleKill);
        }
        
    }
}
