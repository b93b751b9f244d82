/*
 * The kind of armour an item is: Jacket or Mask.
 */
namespace Mirinia.Smokehead.Store
{
    public enum ArmourType
    {
        Jacket,
        Mask
    }
}
