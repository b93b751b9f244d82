/// <summary>
/// The ad settings the server sends with the version check.
/// </summary>
[System.Serializable]
public class ServerAdsSettings
{
}
