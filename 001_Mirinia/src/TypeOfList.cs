/// <summary>
/// Kinds of UI list, from store items and kill signs to missions and bundles.
/// </summary>
public enum TypeOfList
{
	StoreUnlockItems,
	StoreScrollableItems,
	KillSign,
	InGameGun,
	Mission,
	Achivement,
	MarketItem,
	MainScreen,
	BundleItem
}
