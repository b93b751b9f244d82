/// <summary>
/// What a mission depends on: a weapon, a map or a game mode.
/// </summary>
public enum MissionDependantType
{
	Weapon,
	Map,
	GameMode
}
