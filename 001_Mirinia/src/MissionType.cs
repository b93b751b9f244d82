/// <summary>
/// Mission goals, from head and long shots to multi-kills, wins and score.
/// </summary>
public enum MissionType
{
	HeadShot,
	LongShot,
	DoubleKill,
	TripleKill,
	QuadKill,
	WinMatch,
	Score
}
