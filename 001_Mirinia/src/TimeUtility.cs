/// <summary>
/// Formats a number of seconds for display.
/// </summary>
public static class TimeUtility
{
    /// <summary>
    /// Hours, minutes and seconds, e.g. 3725 seconds gives "01:02:05"; hours are not capped at 24.
    /// </summary>
    public static string TimerCountDown(float seconds)
    {
        int total = (int)seconds;
        return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total % 3600 / 60, total % 60);
    }

    /// <summary>
    /// Minutes and seconds, e.g. 125 seconds gives "02:05".
    /// </summary>
    public static string GetTimeInMinSecs(float seconds)
    {
        int total = (int)seconds;
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }
}
