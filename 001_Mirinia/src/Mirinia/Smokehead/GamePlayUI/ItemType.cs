/*
 * UI items: game mode sprite, respawn progress and prompt, killed screen, blood.
 */
namespace Mirinia.Smokehead.GamePlayUI
{
	
	public enum ItemType{GAME_MODE_SPRITE,RESPAWN_PROGRESS,TAP_TO_RESPAWN_TEXT,KILLED_SCREEN,BLOOD_SPRITE}

}
