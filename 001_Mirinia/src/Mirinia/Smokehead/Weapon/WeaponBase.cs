/*
 * Abstract base for hand-held weapons. It supplies shared state flags, the camera-parent ray
 * origin and the common sounds. Subclasses implement Init, Fire, ApplyDamage and RaycastWeapon and
 * override the empty virtual hooks. Action plays the fire and pick-up sounds and sends the OnFire
 * RPC, and subclass overrides reach it through base.Action. Enabling the component plays the
 * pick-up sound; disabling, switching or dying each reset some of the flags.
 */
using UnityEngine;
using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Store;

namespace Mirinia.Smokehead.Weapon
{
    [RequireComponent(typeof(AudioSource))]
    public abstract class WeaponBase : PlayerBase
    {
        #region PROTECTED_FIELDS
        /// <summary>
        /// Origin and direction for hit rays, and the transform that recoil rotates;
        /// SetRayTransform sets it to the first descendant of Root tagged CameraParent.
        /// </summary>
        protected Transform rayTransform;

        /// <summary>
        /// fireTime counts seconds since the last shot; actualROF is the least time allowed between
        /// shots.
        /// </summary>
        protected float fireTime;
        protected float actualROF;

        /// <summary>
        /// Shared state flags, public for other components but hidden in the Inspector; OnDisable,
        /// SwitchWeapon and OnPlayerDie each reset some of them.
        /// </summary>
        [HideInInspector]
        public bool isFiring;
        [HideInInspector]
        public bool isReloading;
        [HideInInspector]
        public bool isZooming;
        [HideInInspector]
        public bool isActive;
        [HideInInspector]
        public bool isWeaponSwitching;

        protected AudioSource audioSource;

        [SerializeField]
        protected LayerMask raycastLayer;

        [SerializeField]
        protected AudioClip fireClip;
        [SerializeField]
        protected AudioClip weaponPickClip;
        #endregion
        #region PUBLIC_METHODS

        public abstract void Init();

        public abstract void Fire();

        protected abstract void ApplyDamage(Vector3 direction);

        public abstract void RaycastWeapon();

        protected void OnEnable()
        {
            Action(ActionType.WeaponPick);
        }

        protected virtual void OnDisable()
        {
            isFiring = false;
            isZooming = false;
        }

        public virtual void SwitchWeapon()
        {
            isFiring = false;
            isReloading = false;
            isZooming = false;
            isActive = false;
        }

        #endregion

        #region PROTECTED_METHODS

        protected virtual void SetRayTransform()
        {
            // GetComponentsInChildren includes Root itself and skips inactive objects; the first
            // match is kept, and if nothing matches, rayTransform keeps its previous value.
            foreach (Transform rootChild in Root.GetComponentsInChildren<Transform>())
            {
                if (rootChild.CompareTag("CameraParent"))
                {
                    rayTransform = rootChild;
                    break;
                }
            }
        }

        protected virtual void Action(ActionType actionType)
        {
            // Fetched lazily because OnEnable can call Action before a subclass has set
            // audioSource; RequireComponent ensures an AudioSource exists.
            if (audioSource == null)
                audioSource = GetComponent<AudioSource>();
            switch (actionType)
            {
                case ActionType.Fire:
                    // The fire sound plays locally, and OnFire is sent to every client, including
                    // this one.
                    audioSource.PlayOneShot(fireClip);
                    PhotonView.RPC("OnFire", PhotonTargets.All);
                    break;
                case ActionType.WeaponPick:
                    audioSource.PlayOneShot(weaponPickClip);
                    break;
            }
        }

        protected virtual void SetWeaponProperties()
        {

        }

        protected virtual void SetAmmoCount()
        {

        }

        protected virtual void ShowMuzzleEffect()
        {

        }

        protected virtual void ShowBulletRay()
        {

        }

        protected virtual void Recoil()
        {

        }

        protected virtual void CalculateRecoil()
        {
        }

        public virtual void Reload()
        {
        }

        public virtual void RefillAmmo()
        { }

        public virtual void ReloadCompleted()
        {
        }

        protected virtual void UpdateZoom() { }

        public virtual void Zoom()
        {
        }

        public virtual void StartFire()
        { }

        public virtual void StopFire()
        { }

        /// <summary>
        /// Default of 0 damage for weapons without distance-based damage.
        /// </summary>
        protected virtual float GetDamage(float hitDistance)
        {
            return 0f;
        }

        #endregion

        #region GETTERS

        public virtual int GetAmmoLeft()
        {
            return 0;
        }

        public virtual int GetCurrentAmmo()
        {
            return 0;
        }

        public virtual float GetInitialiAccuracy()
        {
            return 0f;
        }

        public virtual float GetCurrentAccuracy()
        {
            return 0f;
        }

        public virtual string GetWeaponId()
        {
            return string.Empty;
        }

        public virtual WeaponCategory GetWeaponCategory()
        {
            return WeaponCategory.None;
        }

        public virtual Store.WeaponType GetWeaponType()
        {
            return Store.WeaponType.None;
        }
        #endregion
        #region PLAYER_METHODS
        public override void OnRespawn()
        {

        }

        /// <summary>
        /// Death clears the firing, reload, zoom and active flags; Gun's override calls this first.
        /// </summary>
        public override void OnPlayerDie()
        {
            isFiring = false;
            isReloading = false;
            isZooming = false;
            isActive = false;
        }
        #endregion
    }
}
