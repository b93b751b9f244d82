/// <summary>
/// What a created room is made of: its name, size, region, privacy, map (scene and name), the
/// player levels it takes and its game mode.
/// </summary>
[System.Serializable]
public class RoomProperties
{
    public string roomName;
    public byte maxNumberOfPlayers;
    public string region;
    public bool isPrivate;
    public string mapIndex;
    public string mapName;
    public int maxRoomLevel;
    public int minRoomLevel;
    public MPGameType gameType;
}
