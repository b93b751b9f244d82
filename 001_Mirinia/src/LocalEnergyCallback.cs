/// <summary>
/// Two targets for a local energy callback: EnergyManager or Top.
/// </summary>
public enum LocalEnergyCallback
{
	EnergyManager,
	Top
}
