/*
 * Holds a map's name, index string and game mode, set in the inspector.
 */
using UnityEngine;

public class MapInfo :MonoBehaviour
{
    public string mapName;
    public string mapIndex;
    public MPGameType gameMode;
}
