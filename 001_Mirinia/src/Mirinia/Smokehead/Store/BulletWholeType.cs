/*
 * An enum with no named values; any variable of it defaults to 0.
 */
namespace Mirinia.Smokehead.Store
{
    public enum BulletWholeType
    {
    }
}
