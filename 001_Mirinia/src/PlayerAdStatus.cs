/// <summary>
/// What AdsShowManager reports of a reward video.
/// </summary>
public enum PlayerAdStatus
{
    Loaded,
    Unavailable,
    Watched
}
