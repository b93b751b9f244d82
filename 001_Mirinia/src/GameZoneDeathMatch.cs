/// <summary>
/// A death match map: every player comes in at one of the same points.
/// </summary>
public class GameZoneDeathMatch : GameZoneMP
{
    public SpawnPoint[] playerSpawnPoints = new SpawnPoint[0];
    private int next;

    public SpawnPoint GetPlayerSpawnPoint()
    {
        return Next(playerSpawnPoints, ref next);
    }
}
