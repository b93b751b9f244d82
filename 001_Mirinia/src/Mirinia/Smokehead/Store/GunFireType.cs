/*
 * A gun's fire mode: Automatic or Single shots.
 */
namespace Mirinia.Smokehead.Store
{
    public enum GunFireType
    {
        Automatic,
        Single
    }
}
