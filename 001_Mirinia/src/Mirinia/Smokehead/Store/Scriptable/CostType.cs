/*
 * The currency an item's cost is paid in: Gold or Cash.
 */
namespace Mirinia.Smokehead.Store.Scriptable
{
    public enum CostType
    {
        Gold,
        Cash
    }
}
