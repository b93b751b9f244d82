/*
 * Numbered from zero; Knife is 2 and Grenade 3, unlike StoreItemCategory.
 */
namespace Mirinia.Smokehead.Store
{
    public enum WeaponCategory
    {
        Gun,
        Pistol,
        Knife,
        Grenade,
        None
    }
}
