/// <summary>
/// Market sections; NON comes last, value 5, after the five sections.
/// </summary>
public enum MarketType
{
	GOLD,
	CASH,
	ENERGY,
	BLACKMARKET,
	BUNDLES,
	NON
}
