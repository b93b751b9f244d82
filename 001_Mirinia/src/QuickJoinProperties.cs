/*
 * Inspector-serializable label types for game modes, maps and rooms, plus the map and mode filter
 * for quick play, which both default to Any.
 */
using UnityEngine;

[System.Serializable]
public class GameModeTypes
{
    public string name;
    public MPGameType gameModeType;
}

[System.Serializable]
public class GameMapTypes
{
    public string name;
}

[System.Serializable]
public class RoomTypes
{
    public string name;
    public bool value;
}

public class QuickJoinProperties
{
    public string mapName = "Any";
    public MPGameType gameType = MPGameType.Any;
}
