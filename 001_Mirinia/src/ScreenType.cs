/// <summary>
/// Menu screens and pop-ups, from currencies and stores to matchmaking and missions; None is zero,
/// so an unset ScreenType is None.
/// </summary>
public enum ScreenType
{
	None,
	MainScreen,
	Gold,
	Cash,
	Energy,
	BlackMarket,
	Bundle,
	Blood,
	Respawn,
	Profile,
	Store,
	WeaponStore,
	WeaponCustomization,
	CharacterStore,
	CharacterCustomaiztion,
	NeedCashPopUp,
	NeedGoldPopUp,
	NeedEnergyPopUp,
	HomeScreen,
	QuickMatch,
	GameList,
	CreateRoom,
	PrivateRoom,
	InAppPurchase,
	Mission
}
