/// <summary>
/// Internal enum of multi-kill streaks, from double to quad kill.
/// </summary>
internal enum KillType
{
	DoubleKill,
	TripleKill,
	QuadKill
}
