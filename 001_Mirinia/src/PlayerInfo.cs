using System;

/// <summary>
/// One player's record in a match, shared with the other players; players sort best first: the
/// higher score, then more kills, then fewer deaths.
/// </summary>
[Serializable]
public class PlayerInfo : IComparable<PlayerInfo>
{
    public int playerId;
    public string name;
    public PlayerExtension.Team team;
    public int score;
    public int kills;
    public int deaths;
    public bool isAlive = true;
    public int rankId;
    public int level;
    public string location;
    public int ping;
    public int killSignId;

    /// <summary>
    /// A new round: no score, kills or deaths, and alive.
    /// </summary>
    public void ResetPlayerValues()
    {
        score = 0;
        kills = 0;
        deaths = 0;
        isAlive = true;
    }

    public int CompareTo(PlayerInfo other)
    {
        if (score != other.score)
            return other.score.CompareTo(score);
        if (kills != other.kills)
            return other.kills.CompareTo(kills);
        return deaths.CompareTo(other.deaths);
    }
}
