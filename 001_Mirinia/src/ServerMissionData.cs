using System.Collections.Generic;
using Mirinia.Smokehead.Player.Data;

/// <summary>
/// The server's mission list and the seconds until it is renewed.
/// </summary>
public class ServerMissionData
{
    public string error;
    public List<PlayerMission> data;
    public int refresh_after;
}
