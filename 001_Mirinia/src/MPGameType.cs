/// <summary>
/// Byte-backed multiplayer modes; Any, value 3, follows the three named modes.
/// </summary>
public enum MPGameType : byte
{
	DeathMatch,
	TeamFlag,
	TeamEliminationMatch,
	Any
}
