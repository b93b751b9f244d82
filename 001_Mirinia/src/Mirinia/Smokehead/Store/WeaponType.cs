namespace Mirinia.Smokehead.Store
{
    /// <summary>
    /// The first four values are the loadout slots of PlayerData.CurrentWeaponIDList: primary gun 0,
    /// pistol 1, knife 2, grenade 3.
    /// </summary>
    public enum WeaponType
    {
        RIFLES = 0,
        PISTOLS = 1,
        KNIFE = 2,
        GRENADE = 3,
        AWP = 4,
        None = 5
    }
}
