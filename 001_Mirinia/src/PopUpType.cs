/// <summary>
/// Pop-up kinds, from gold, cash and energy to connection, room and map-name errors.
/// </summary>
public enum PopUpType
{
	GOLD,
	CASH,
	ENERGY,
	NO_INTERNET,
	ROOM_JOIN_FAILED,
	MAX_PLAYER_REACHED,
	USER_TIMED_OUT,
	EXIT,
	DISCONECTED,
	RETRY_CONNECT,
	INVALID_MAP_NAME
}
