using ExitGames.Client.Photon;

/// <summary>
/// A player's match record (PlayerInfo as JSON) kept in its Photon player properties.
/// </summary>
public static class PlayerLocalInfoExtensions
{
    public const string LOCAL_INFO_KEY = "localInfo";

    public static string GetLocalInfo(this PhotonPlayer player)
    {
        return (string)player.customProperties[LOCAL_INFO_KEY];
    }

    public static void SetLocalInfo(this PhotonPlayer player, string localInfo)
    {
        Hashtable properties = new Hashtable();
        properties[LOCAL_INFO_KEY] = localInfo;
        player.SetCustomProperties(properties);
    }
}
