/// <summary>
/// Byte-backed, so each value fits in one byte; Waiting is 0.
/// </summary>
public enum GameState : byte
{
	Waiting,
	Running,
	GameOver
}
