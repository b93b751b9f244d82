/// <summary>
/// Byte-backed, so each value fits in one byte; Waiting is 0. Initializating is a match not yet set up.
/// </summary>
public enum GameState : byte
{
	Waiting,
	Running,
	GameOver,
	Initializating
}
