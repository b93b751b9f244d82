/// <summary>
/// A team elimination map: each team comes in at its own side's points.
/// </summary>
public class GameTeamEliminationMatch : GameZoneMP
{
    public SpawnPoint[] goodPlayerSpawnPoints = new SpawnPoint[0];
    public SpawnPoint[] badPlayerSpawnPoints = new SpawnPoint[0];
    private int nextGood;
    private int nextBad;

    public SpawnPoint GetGoodPlayerSpawnPoint()
    {
        return Next(goodPlayerSpawnPoints, ref nextGood);
    }

    public SpawnPoint GetBadPlayerSpawnPoint()
    {
        return Next(badPlayerSpawnPoints, ref nextBad);
    }
}
