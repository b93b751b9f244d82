/*
 * Zoom is value 0, so an unset PlayerState reads as Zoom, not Default.
 */
namespace Mirinia.Smokehead.Player.Animation.SpringEffect
{
	public enum PlayerState 
	{
		Zoom,Default, Crouch
	}
}
