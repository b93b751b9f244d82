using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using UnityEngine;

namespace Mirinia.Smokehead.Weapon
{
    /// <summary>
    /// The grenade in the hand: taken out with its pin pulled, it is thrown along the camera's aim
    /// as soon as it is held, and the hand goes back to the weapon held before.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class Grenade : WeaponBase
    {
        [SerializeField]
        private GrenadeScriptableData grenadeScriptableData;

        public override void Init()
        {
            SetRayTransform();
        }

        public override void OnUpdate()
        {
            if (isActive)
            {
                isActive = false;
                Fire();
            }
        }

        public override void Fire()
        {
            RaycastWeapon();
        }

        public override void RaycastWeapon()
        {
            ApplyDamage(rayTransform.forward);
        }

        /// <summary>
        /// The grenade lands where the aim meets a surface within its range, else at the range's end;
        /// its damage is the projectile's.
        /// </summary>
        protected override void ApplyDamage(Vector3 direction)
        {
            Vector3 hitPoint = rayTransform.position + direction * grenadeScriptableData.Range;
            RaycastHit hit;
            if (Physics.Raycast(new Ray(rayTransform.position, direction), out hit, grenadeScriptableData.Range, raycastLayer))
                hitPoint = hit.point;

            PlayerController playerController = Root.GetComponent<PlayerController>();
            playerController.GrenadeThrowRPC(grenadeScriptableData.PoolType, rayTransform.position, rayTransform.rotation, hitPoint);
            playerController.ChangeHand();
        }

        public override string GetWeaponId()
        {
            return grenadeScriptableData.ItemID;
        }

        public override WeaponCategory GetWeaponCategory()
        {
            return grenadeScriptableData.WeaponCategory;
        }

        public override Store.WeaponType GetWeaponType()
        {
            return grenadeScriptableData.WeaponType;
        }
    }
}
