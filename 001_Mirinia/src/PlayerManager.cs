/*
 * Keeps the local player's match stats (score, kills, deaths, team, rank and profile fields) in
 * one PlayerInfo and moves it to and from the Photon player as a JSON string. Setters only change
 * the local copy, and other players see changes only after SyncLocalPlayerInfo serializes and
 * stores it again. InitPlayerInfo replaces the local copy with whatever string was last stored.
 */
using Mirinia.Smokehead.GamePlayUI;
using Newtonsoft.Json;

public class PlayerManager
{
    private PlayerInfo localPlayerInfo;

    public PlayerManager() { }
    public PlayerManager(PlayerInfo playerInfo)
    {
        localPlayerInfo = new PlayerInfo();
    }

    public void InitPlayerInfo()
    {
        string localInfoInString = PlayerLocalInfoExtensions.GetLocalInfo(PhotonNetwork.player);
        localPlayerInfo = JsonConvert.DeserializeObject<PlayerInfo>(localInfoInString);
    }

    public void SyncLocalPlayerInfo()
    {
        string localInfoInString = JsonConvert.SerializeObject(localPlayerInfo);
        PlayerLocalInfoExtensions.SetLocalInfo(PhotonNetwork.player, localInfoInString);
    }

    public void RestAndSyncPlayerInfo()
    {
        // Clears the values first and then publishes them, so remote copies see the reset.
        localPlayerInfo.ResetPlayerValues();
        SyncLocalPlayerInfo();
    }

    /// <summary>
    /// Updates total score of user from nearby hit and kill
    /// </summary>
    public void UpdateTotalScore(int score)
    {
        // Keeps the score from going below zero. Gains add directly and losses are capped at the
        // current score, so 5 with -3 gives 2 and 5 with -8 gives 0. Any non-positive input on a
        // score of zero or less sets it to 0.
        if (score > 0)
        {
            this.localPlayerInfo.score += score;
        }
        else if (this.localPlayerInfo.score > 0)
        {
            if (-score > this.localPlayerInfo.score)
            {
                this.localPlayerInfo.score = 0;
            }
            else
            {
                this.localPlayerInfo.score += score;
            }
        }
        else
        {
            this.localPlayerInfo.score = 0;
        }
    }
    public int GetTotalScore()
    {
        // Reports a negative stored score as 0 without changing it.
        if (this.localPlayerInfo.score < 0)
        {
            return 0;
        }
        return this.localPlayerInfo.score;
    }

    public void IncreaseTotalKills()
    {
        this.localPlayerInfo.kills += 1;
    }
    public void IncreaseTotalDeaths()
    {
        this.localPlayerInfo.deaths += 1;
    }

    public void UpdateLiveStatus(bool status)
    {
        this.localPlayerInfo.isAlive = status;
    }

    public void SetUserTeam(PlayerExtension.Team playerTeam)
    {
        this.localPlayerInfo.team = playerTeam;
    }

    public void SetPlayerRank(int rank)
    {
        this.localPlayerInfo.rankId = rank;
    }

    public void SetPlayerName(string playerName)
    {
        this.localPlayerInfo.name = playerName;
    }

    public void SetPlayerLevel(int playerLevel)
    {
        this.localPlayerInfo.level = playerLevel;
    }

    public void SetPlayerLocation(string location)
    {
        this.localPlayerInfo.location = location;
    }

    public void SetPlayerPing(int ping)
    {
        this.localPlayerInfo.ping = ping;
    }

    public void SetKillSign(int killSign)
    {
        this.localPlayerInfo.killSignId = killSign;
    }

    public int GetPlayerID()
    {
        return this.localPlayerInfo.playerId;
    }
}
