using UnityEngine;

/// <summary>
/// The spawn points of a map for its game mode; each mode's zone hands out its points in turn.
/// </summary>
public class GameZoneMP : MonoBehaviour
{
    protected static SpawnPoint Next(SpawnPoint[] points, ref int next)
    {
        SpawnPoint point = points[next % points.Length];
        next++;
        return point;
    }
}
