/// <summary>
/// Profile scene steps, from enter and connect to unlock notices and reconnect.
/// </summary>
public enum ProfileSceneActionType
{
	ENTER,
	CONNECT,
	NEW_USER_CLAIM,
	MAIN_SCREEN_ANIMATION,
	LEVEL_UNLOCKED,
	ITEMS_UNLOCKED,
	RETRY_CONNECT
}
