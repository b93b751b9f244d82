using UnityEngine;

/// <summary>
/// A capture-the-flag map: each team comes in at its own side's points, where its flag stands;
/// at the end of a round the flags go back to their places.
/// </summary>
public class GameZoneIntelMatch : GameZoneMP
{
    public SpawnPoint[] goodPlayerSpawnPoints = new SpawnPoint[0];
    public SpawnPoint[] badPlayerSpawnPoints = new SpawnPoint[0];
    public Transform goodFlag;
    public Transform badFlag;
    private Vector3 goodFlagHome;
    private Vector3 badFlagHome;
    private int nextGood;
    private int nextBad;

    void Awake()
    {
        goodFlagHome = goodFlag.position;
        badFlagHome = badFlag.position;
    }

    public SpawnPoint GetGoodPlayerSpawnPoint()
    {
        return Next(goodPlayerSpawnPoints, ref nextGood);
    }

    public SpawnPoint GetBadPlayerSpawnPoint()
    {
        return Next(badPlayerSpawnPoints, ref nextBad);
    }

    public void OnGameOver()
    {
        goodFlag.SetParent(null);
        badFlag.SetParent(null);
        goodFlag.position = goodFlagHome;
        badFlag.position = badFlagHome;
    }
}
