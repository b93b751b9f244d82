/*
 * Adds a grenade's timing, range, explosion, camera-shake and pool settings to the weapon data. It
 * also moves all three Resources paths into grenade subfolders. Range and explosion time each come
 * as a current value, with a base and a max value stored beside it.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    /// <summary>
    /// Grenade store data: timing, range, explosion and the camera shake it causes.
    /// </summary>
    [Serializable]
    public class GrenadeScriptableData : BaseWeaponScriptableData
    {
        /// <summary>
        /// Subfolders placed after HAND_PATH and FULLBODY_PATH, each ending in a slash so that the
        /// item name can follow directly.
        /// </summary>
        private const string HAND_GRENADE_PATH = "GrenadePrefabs/";
        private const string FULLBODY_GRENADE_PATH = "Grenade_FullBody/";

        [SerializeField] private GrenadeType grenadeType;
        [SerializeField] private float fireTime;
        [SerializeField] private float travelTime;
        [SerializeField] private float flyTime;
        [SerializeField] private float range;
        [SerializeField] private float baseRange;
        [SerializeField] private float maxRange;
        [SerializeField] private float explosionTime;
        [SerializeField] private float baseExplosionTime;
        [SerializeField] private float maxExplosionTime;
        [SerializeField] private float explosionForce;
        [SerializeField] private float shakeCamera;
        [SerializeField] private float cameraShakeViolence;
        [SerializeField] private float shakeDecreaseFactor;
        /// <summary>
        /// One of the PoolType keys, which include a projectile pool and an explosion pool for each
        /// grenade kind.
        /// </summary>
        [SerializeField] private PoolType poolType;

        public GrenadeType GrenadeType { get => grenadeType; set => grenadeType = value; }
        public float FireTime { get => fireTime; set => fireTime = value; }
        public float TravelTime { get => travelTime; set => travelTime = value; }
        public float FlyTime { get => flyTime; set => flyTime = value; }
        public float Range { get => range; set => range = value; }
        public float BaseRange { get => baseRange; set => baseRange = value; }
        public float MaxRange { get => maxRange; set => maxRange = value; }
        public float ExplosionTime { get => explosionTime; set => explosionTime = value; }
        public float BaseExplosionTime { get => baseExplosionTime; set => baseExplosionTime = value; }
        public float MaxExplosionTime { get => maxExplosionTime; set => maxExplosionTime = value; }
        public float ExplosionForce { get => explosionForce; set => explosionForce = value; }
        public float ShakeCamera { get => shakeCamera; set => shakeCamera = value; }
        public float CameraShakeViolence { get => cameraShakeViolence; set => cameraShakeViolence = value; }
        public float ShakeDecreaseFactor { get => shakeDecreaseFactor; set => shakeDecreaseFactor = value; }
        public PoolType PoolType { get => poolType; set => poolType = value; }

        /// <summary>
        /// A grenade's store model sits one folder deeper than other items' models: a grenade named
        /// Smoke gives Prefabs/UIPrefabs/UIGrenades/Smoke.
        /// </summary>
        public override string StoreObjPath()
        {
            return "Prefabs/UIPrefabs/UIGrenades/" + itemName;
        }

        /// <summary>
        /// A grenade named Smoke resolves to Prefabs/PlayerHandsPrefab/GrenadePrefabs/Smoke.
        /// </summary>
        public override string HandPrefabPath()
        {
            return HAND_PATH + HAND_GRENADE_PATH + itemName;
        }

        /// <summary>
        /// A grenade named Smoke resolves to Prefabs/FullBodyWeaponPrefabs/Grenade_FullBody/Smoke.
        /// </summary>
        public override string FullBodyPath()
        {
            return FULLBODY_PATH + FULLBODY_GRENADE_PATH + itemName;
        }
    }
}
