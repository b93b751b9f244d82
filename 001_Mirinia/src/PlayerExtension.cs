using ExitGames.Client.Photon;

/// <summary>
/// The match's teams, and what a player carries in its Photon player properties: its team, the
/// hand (weapon slot) it holds and its loadout (RPCPlayerData JSON, set by NetworkManager).
/// </summary>
public static class PlayerExtension
{
    public const string TEAM_KEY = "team";
    public const string HAND_KEY = "hand";

    public enum Team : byte
    {
        none,
        good,
        bad,
        spectrator,
        all,
        deathMatch
    }

    public static void SetPlayerTeam(this PhotonPlayer player, Team team)
    {
        Hashtable properties = new Hashtable();
        properties[TEAM_KEY] = (byte)team;
        player.SetCustomProperties(properties);
    }

    /// <summary>
    /// A player that has no team yet is in none.
    /// </summary>
    public static Team GetPlayerTeam(this PhotonPlayer player)
    {
        object team = player.customProperties[TEAM_KEY];
        return team == null ? Team.none : (Team)(byte)team;
    }

    public static void SetCurrentHandIndex(this PhotonPlayer player, int handIndex)
    {
        Hashtable properties = new Hashtable();
        properties[HAND_KEY] = handIndex;
        player.SetCustomProperties(properties);
    }

    /// <summary>
    /// The first hand (the primary gun) until the player switches.
    /// </summary>
    public static int GetCurrentHandIndex(this PhotonPlayer player)
    {
        object handIndex = player.customProperties[HAND_KEY];
        return handIndex == null ? 0 : (int)handIndex;
    }

    public static string GetData(this PhotonPlayer player)
    {
        return (string)player.customProperties[NetworkManager.PLAYER_DATA_KEY];
    }
}
