/*
 * Kinds of shot a weapon uses: Raycast, Bullet or Projectile.
 */
namespace Mirinia.Smokehead.Store
{
    public enum BulletType
    {
        Raycast,
        Bullet,
        Projectile
    }
}
