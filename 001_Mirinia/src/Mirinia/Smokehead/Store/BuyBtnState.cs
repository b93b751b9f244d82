namespace Mirinia.Smokehead.Store
{
    /// <summary>
    /// What an item's buy button offers: buying it, equipping an owned one, or nothing (in use).
    /// </summary>
    public enum BuyBtnState
    {
        Buy,
        Equiped,
        Inuse
    }
}
