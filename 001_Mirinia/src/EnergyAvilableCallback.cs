/// <summary>
/// Four targets for an energy-available callback, Non among them.
/// </summary>
public enum EnergyAvilableCallback
{
	ActionManager,
	CreateRoom,
	QuickMatch,
	Non
}
