/// <summary>
/// Top-level menu screens: home, profile, market, store and settings.
/// </summary>
public enum ScreenPanel
{
	HOME_SCREEN,
	PROFILE_SCREEN,
	MARKET_SCREEN,
	STORE_SCREEN,
	SETTING_SCREEN
}
