/// <summary>
/// Network message kinds; Default is zero, ahead of disconnect, timeout and EXIT.
/// </summary>
public enum NetworkMessages
{
	Default,
	Disconnect,
	TimeOut,
	EXIT
}
