/*
 * Actions the gameplay UI raises, covering ready and play taps, the pause flow, game over, respawn
 * and spectating.
 */
namespace Mirinia.Smokehead.GamePlayUI
{
	public enum UIActionType{
		
		READY_BUTTON,
		TAP_TO_PLAY,
		EXIT,
		GAME_MODE_ANIMATION_OVER,
		SELECT_TEAM,
		PAUSE,
		RESUME,
		SETTINGS,
		SETTINGS_TO_PAUSE,
		GAME_OVER,
		GAME_RESTART,
		MISSION_COMPLETED,
		SPECTATE_VIEW,
		RESPAWN_MASTER_CLIENT,
		RESPAWN,
		BLOOD_SPRITE,
	}
}
