/*
 * Item kinds of the black market: guns, grenades, characters, jackets and masks.
 */
namespace Mirinia.Smokehead.Store
{
    public enum BlackMarketItemCategory
    {
        Gun,
        Grenade,
        Character,
        Jacket,
        Mask
    }
}
