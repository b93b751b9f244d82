using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Weapon;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// One hand of the player (a weapon held in first person): it drives its weapon and the weapon's
    /// HUD each frame while held, and passes the player's actions on to them.
    /// </summary>
    public class PlayerHand : MiriniaMonoBehaviour
    {
        public PlayerHandAnimation playerHandAnimation;
        private WeaponBase weapon;
        private WeaponHUD weaponHUD;

        public WeaponCategory WeaponCategory
        {
            get
            {
                return weapon.GetWeaponCategory();
            }
        }

        public WeaponBase Weapon
        {
            get
            {
                return weapon;
            }
        }

        public void OnAwake()
        {
            weapon = GetComponentInChildren<WeaponBase>(true);
            weaponHUD = GetComponentInChildren<WeaponHUD>(true);
            playerHandAnimation.OnAwake(this);
            weapon.Init();
            weaponHUD.OnAwake();
            weaponHUD.Init();
        }

        public void SetParent(Transform parent)
        {
            Transform.SetParent(parent, false);
        }

        void OnEnable()
        {
            if (weapon != null)
                weapon.isActive = true;
        }

        void OnDisable()
        {
            if (weapon != null)
                weapon.SwitchWeapon();
        }

        void Update()
        {
            weapon.OnUpdate();
            weaponHUD.OnUpdate();
        }

        void LateUpdate()
        {
            weapon.OnLateUpdate();
        }

        public void OnStartFire()
        {
            weapon.StartFire();
        }

        public void OnStopFire()
        {
            weapon.StopFire();
        }

        /// <summary>
        /// A reload the weapon starts (here or when it fires empty) plays on the hand, whose end
        /// refills it (PlayerRPC.Reload).
        /// </summary>
        public void OnReload()
        {
            weapon.Reload();
        }

        public void OnReloadCompleted()
        {
            weapon.RefillAmmo();
            weapon.ReloadCompleted();
        }

        public void OnZoom()
        {
            weapon.Zoom();
            weaponHUD.Zoom(weapon.isZooming);
            playerHandAnimation.Zoom(weapon.isZooming);
        }

        public void OnCrouch(bool isCrouch)
        {
            weaponHUD.Crouch(isCrouch);
        }

        public void OnPlayerDie()
        {
            weapon.OnPlayerDie();
            weaponHUD.OnPlayerDie();
        }

        public void OnRespawn()
        {
            weapon.OnRespawn();
            weaponHUD.OnRespawn();
        }
    }
}
