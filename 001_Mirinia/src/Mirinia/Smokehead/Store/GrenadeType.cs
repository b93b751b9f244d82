/*
 * No named values; GrenadeScriptableData stores one, which defaults to 0.
 */
namespace Mirinia.Smokehead.Store
{
    public enum GrenadeType
    {
    }
}
