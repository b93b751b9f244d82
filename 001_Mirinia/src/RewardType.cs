/// <summary>
/// Reward currencies: gold, cash and energy, numbered zero to two.
/// </summary>
public enum RewardType
{
	Gold,
	Cash,
	Energy
}
