/// <summary>
/// What the server says of the installed game version.
/// </summary>
[System.Serializable]
public class GameVersionSettings
{
    public bool updateForceFully;
}
