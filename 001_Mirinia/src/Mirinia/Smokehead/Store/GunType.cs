/*
 * The family a gun belongs to: Pistol, Rifel, Sniper or SMG.
 */
namespace Mirinia.Smokehead.Store
{
    public enum GunType
    {
        Pistol,
        Rifel,
        Sniper,
        SMG
    }
}
