/*
 * Gameplay UI panels, from loading and spawn through pause, game over and restart.
 */
namespace Mirinia.Smokehead.GamePlayUI
{
	public enum PanelType
	{
		LOADING,
		SPAWN,
		INPUT,
		TEAM_SELECT,
		PAUSE,
		TIMER,
		GAME_OVER,
		GAME_INFO,
		SETTINGS,
		RESPAWN,
		MINI_MAP,
		RESTART
	}
}
