/*
 * Keys of the object pools for spawned effects. They cover spent bullet shells and a projectile
 * and an explosion for each grenade kind. Each surface material (cement, metal, wood, glass,
 * cardboard, plastic) has a bullet hole and an impact effect.
 */
namespace Mirinia.Smokehead.Store
{
    public enum PoolType
    {
        BulletShellLong,
        BulletShellShort,
        DigiGrenadeProjectile,
        ElectroGrenadeProjectile,
        FuseGrenadeProjectile,
        SmokeGrenadeProjectile,
        DigiGrenadeExplosion,
        ElectroGrenadeExplosion,
        FuseGrenadeExplosion,
        SmokeGrenadeExplosion,
        BulletHoleCement,
        BulletHoleMetal,
        BulletHoleWood,
        BulletHoleGlass,
        BulletHoleCardboard,
        BulletHolePlastic,
        CementEffect,
        MetalEffect,
        WoodEffect,
        GlassEffect,
        CardboardEffect,
        PlasticEffect
    }
}
