/*
 * Eight item categories numbered from zero in declared order, Gun being 0.
 */
namespace Mirinia.Smokehead.Store
{
    public enum StoreItemCategory
    {
        Gun,
        Pistol,
        Grenade,
        knife,
        Character,
        Jacket,
        Mask,
        GunAccessories
    }
}
