/*
 * In-game message kinds: kills, connects, disconnects, suicides and flag-match notices.
 */
namespace Mirinia.Smokehead.GamePlayUI
{
	public enum MessageType{KilledType,Connected,Disconnected,Suicide,FlagMatch}
}
