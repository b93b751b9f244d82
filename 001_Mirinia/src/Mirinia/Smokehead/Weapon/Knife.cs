/*
 * Implements a melee weapon. While isFiring is set, Fire waits out the interval, plays the attack
 * through Action and clears isFiring, then locks further swings for FireTime seconds until
 * DisableFire runs. RaycastWeapon casts straight ahead and applies the fixed Damage only to hits
 * within one unit.
 */
using UnityEngine;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;

namespace Mirinia.Smokehead.Weapon
{
    [RequireComponent(typeof(AudioSource))]
    public class Knife : WeaponBase
    {
        #region PRIVATE_FIELDS

        [SerializeField]
        private KnifeScriptableData knifeScriptableData;

        /// <summary>
        /// Lock between swings; set after each attack and cleared by the delayed DisableFire.
        /// </summary>
        private bool knifeFired;

        #endregion

        #region PUBLIC_METHODS

        public override void Init()
        {
            actualROF = 0.05f;
            SetRayTransform();
        }

        public override void OnUpdate()
        {
            if (isFiring)
            {
                Fire();
            }
        }

        public override void Fire()
        {
            // Unlike Gun, the timer advances only while Fire is being called, and a swing clears
            // isFiring, so each StartFire gives at most one swing, about 0.05 s after it.
            fireTime += Time.deltaTime;
            if ((fireTime >= actualROF) && !knifeFired)
            {
                fireTime = 0f;
                Action(ActionType.Fire);
                knifeFired = true;
                isFiring = false;
                // Invoked by name, so DisableFire must keep that name.
                Invoke("DisableFire", knifeScriptableData.FireTime);
            }
        }

        private void DisableFire()
        {
            knifeFired = false;
        }

        public override void RaycastWeapon()
        {
            ApplyDamage(rayTransform.forward);
        }

        protected override void ApplyDamage(Vector3 direction)
        {
            Ray ray = new Ray(rayTransform.position, direction);
            RaycastHit hit;
            // The ray has no length limit, but only hits within 1 unit deal damage.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, raycastLayer))
            {
                if(hit.distance <= 1.0f)
                    PlayerEffects.OnHitByWeapon(hit, knifeScriptableData.ItemID, knifeScriptableData.Damage);
            }

        }

        public override void SwitchWeapon()
        {
            base.SwitchWeapon();
        }

        #endregion

        #region PROTECTED_METHODS

        protected override void Action(ActionType actionType)
        {
            base.Action(actionType);
        }

        #endregion

        #region UTILS_METHODS

        public override void StartFire()
        {
            isFiring = true;
        }

        public override void StopFire()
        {
            // Resetting fireTime makes the next swing wait a full actualROF interval.
            fireTime = 0f;
            isFiring = false;
        }

        #endregion

        #region GETTERS

        /// <summary>
        /// Fixed values for the crosshair: it starts at a size based on 50 and never grows.
        /// </summary>
        public override float GetInitialiAccuracy()
        {
            return 50.0f;
        }

        public override float GetCurrentAccuracy()
        {
            return 0.0f;
        }

        public override string GetWeaponId()
        {
            return knifeScriptableData.ItemID;
        }

        public override WeaponCategory GetWeaponCategory()
        {
            return knifeScriptableData.WeaponCategory;
        }

        public override Store.WeaponType GetWeaponType()
        {
            return knifeScriptableData.WeaponType;
        }

        #endregion
    }
}
