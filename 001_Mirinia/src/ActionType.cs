/// <summary>
/// Player actions, from firing and reloading to zooming, crouching and jumping.
/// </summary>
public enum ActionType
{
	Fire,
	DryFire,
	Reload,
	WeaponPick,
	Hit,
	Die,
	ZoomIn,
	ZoomOut,
	Sit,
	Stand,
	Jump
}
