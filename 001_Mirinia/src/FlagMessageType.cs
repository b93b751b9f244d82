/// <summary>
/// Flag events: drop, capture, return and pickup.
/// </summary>
public enum FlagMessageType
{
	DROP,
	CAPTURE,
	RETURN,
	PICKUP
}
