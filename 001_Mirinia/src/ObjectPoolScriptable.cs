using Mirinia.Smokehead.ObjectPool;
using UnityEngine;

/// <summary>
/// The match's pooled prefabs by kind: bullet shells, grenade projectiles and explosions, bullet
/// holes and hit effects, and the object given for a kind that has none.
/// </summary>
public class ObjectPoolScriptable : ScriptableObject
{
    public Pool[] BulletShellPool = new Pool[0];
    public Pool[] GrenadeProjectilePool = new Pool[0];
    public Pool[] GrenadeExplosionPool = new Pool[0];
    public Pool[] BulletHolePool = new Pool[0];
    public Pool[] HitEffectPool = new Pool[0];
    public GameObject DummyObject;
}
