/*
 * Kinds of item a bundle can hold: weapons, armour, characters, gun accessories and Energy.
 */
namespace Mirinia.Smokehead.Store
{
    public enum BundleItemCategory
    {
        Gun,
        Grenade,
        Character,
        Jacket,
        Mask,
        Silencer,
        Scope,
        Bullet,
        Texture,
        TacDevice,
        Energy
    }
}
