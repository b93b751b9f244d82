/*
 * The slot a gun accessory fills: Silencer, Scope, Bullet, Texture or TacDevice.
 */
namespace Mirinia.Smokehead.Store
{
    public enum GunAccessoriesCategory
    {
        Silencer,
        Scope,
        Bullet,
        Texture,
        TacDevice
    }
}
