/*
 * Links the held weapon to the crosshair and ammo label on the input panel. OnAwake looks both up
 * and shows them. Init then sizes the crosshair from the weapon's initial accuracy. OnUpdate
 * refreshes the ammo text and, when updateCrossHair is set, resizes the crosshair from current
 * accuracy and movement input. Zoom, crouch, death and respawn are passed on to the crosshair.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.Store;

namespace Mirinia.Smokehead.Player
{
    public class WeaponHUD : PlayerHandBase
    {
        private CrossHair crossHair;
        private Text m_AmmoText;

        public bool updateCrossHair = false;
       
        public override void OnAwake()
        {
            // OnAwake has to run before Init and the other methods, because all of them use
            // crossHair.
            crossHair = GameManager.instance.PanelManager.InputPanel.CrossHair;
            m_AmmoText = GameManager.instance.PanelManager.InputPanel.AmmoText;
            crossHair.GameObject.SetActive(true);
            // Only the Gun category turns the ammo label on here; m_AmmoText can be null, so every
            // use checks it first.
            if (WeaponCategory == WeaponCategory.Gun)
                if(m_AmmoText!=null)
                m_AmmoText.gameObject.SetActive(true);
            crossHair.OnAwake();
        }

        public void Init()
        {   
            crossHair.SetInitialCrossHairSize(weapon.GetInitialiAccuracy());
        }

        public override void OnUpdate()
        {
            switch (WeaponCategory)
            {
                case WeaponCategory.Gun:
                case WeaponCategory.Pistol:
                    if (m_AmmoText != null)
                    {
                        // Shows the magazine count above the reserve count, for example "12\n48".
                        m_AmmoText.text = weapon.GetCurrentAmmo() + "\n" + weapon.GetAmmoLeft();
                    }

                    if (updateCrossHair)
                    {
                        crossHair.UpdateCrossHairSize(weapon.GetCurrentAccuracy(), PlayerInput.InputMove);
                    }
                    break;
                // Grenades leave both the crosshair and the ammo text untouched.
                case WeaponCategory.Grenade:
                    break;
                case WeaponCategory.Knife:
                    if (updateCrossHair)
                    {
                        crossHair.UpdateCrossHairSize(weapon.GetCurrentAccuracy(), PlayerInput.InputMove);
                    }
                    if (m_AmmoText != null)
                    {
                        // A knife has no ammo, so the label is blanked.
                        m_AmmoText.text = string.Empty;
                    }
                    break;
            }
        }

        public void Zoom(bool isZoom)
        {
            crossHair.SetZoom(isZoom);
        }

        public void Crouch(bool isCrouch)
        {
            crossHair.SetCrouch(isCrouch);
        }

        public override void OnPlayerDie()
        {
            // Death hides the crosshair and blanks the ammo text; OnRespawn shows the crosshair
            // again.
            crossHair.Enable(false);
            if (m_AmmoText != null)
            {
                m_AmmoText.text = string.Empty;
            }
        }

        public override void OnRespawn()
        {
            crossHair.Enable(true);
        }
    }
}
