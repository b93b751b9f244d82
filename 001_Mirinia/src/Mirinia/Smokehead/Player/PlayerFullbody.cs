/*
 * Drives the visible full-body side of a networked player. OnAwake caches the animation component
 * and the shared AudioSource, and finds a PlayerIconManager in a parent. AddRenderer gathers
 * renderers so ToggleRenderer can show or hide the whole body at once, and SetWeaponParent
 * attaches weapon transforms to mount points chosen by category. The fire, dry-fire, reload and
 * effect methods get the weapon from PlayerController's slots and play its clips on the one
 * AudioSource. OnAwake must run before Fire, ReloadGun or the crouch methods, because they use the
 * cached animation field directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirinia.Smokehead.Player.Animation;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Weapon;
using Mirinia.Smokehead.Store;

namespace Mirinia.Smokehead.Player
{
    [RequireComponent(typeof(AudioSource))]
    public class PlayerFullbody : PlayerBaseNetwork
    {
        AudioSource m_AudioSource;
        PlayerFullbodyAnimation m_PlayerFullBodyAnimation;

        [SerializeField]
        private Transform gunParent;
        [SerializeField]
        private Transform grenadeParent;
        [SerializeField]
        private Transform knifeParent;
        [HideInInspector]
        public PlayerData playerData; 

        public List<Renderer> rendererArray = new List<Renderer>();

        [SerializeField]
        private StoreCharacter storeCharacter;

        private PlayerIconManager playerIconManager;

        public override void OnAwake()
        {
            InitBase();

            m_PlayerFullBodyAnimation = GetComponent<PlayerFullbodyAnimation>();

            m_AudioSource = GetComponent<AudioSource>();      
            m_PlayerFullBodyAnimation.OnAwake();

            playerIconManager = GetComponentInParent<PlayerIconManager>();
        }

        /// <summary>
        /// Takes renderers from active descendants not tagged "Hand". If several objects carry that
        /// tag, the last one found becomes handParent. The list is appended to and never cleared
        /// here.
        /// </summary>
        public void AddRenderer()
        {

            Transform handParent = null;
            Transform[] childArray = Transform.GetComponentsInChildren<Transform>();
            for(int i=0; i<childArray.Length; i++)
            {
                if (childArray[i].tag.Equals("Hand")) //Hand, wrist, gun, etc
                {
                    handParent = childArray[i];
                }
                else if (childArray[i].GetComponent<Renderer>() != null)
                {
                    rendererArray.Add(childArray[i].GetComponent<Renderer>());
                }
            }

            if(handParent != null)
            {
                // Passing true includes inactive children, so MeshRenderers on weapons that are
                // hidden at the moment are still collected. The Contains check stops renderers
                // that were already added from being added twice.
                Transform[] handParentchildArray = handParent.GetComponentsInChildren<Transform>(true);

                for(int i=0;i< handParentchildArray.Length; i++)
                {
                    if(handParentchildArray[i].GetComponent<MeshRenderer>()!=null 
                        && rendererArray.Contains(handParentchildArray[i].GetComponent<MeshRenderer>()) == false)
                    rendererArray.Add(handParentchildArray[i].GetComponent<MeshRenderer>());
                }
            }
        }

        
        /// <summary>
        /// A category with no case leaves the parent as it was, but the local pose below is still
        /// reset.
        /// </summary>
        public void SetWeaponParent(Transform weapon, WeaponCategory weaponCategory, WeaponType weaponType)
        {
            switch (weaponCategory)
            {
                case WeaponCategory.Gun:
                case WeaponCategory.Pistol:
                    weapon.parent = gunParent;
                    break;
                case WeaponCategory.Grenade:
                    weapon.parent = grenadeParent;
                    break;
                case WeaponCategory.Knife:
                    weapon.parent = knifeParent;
                    break;
            }

            //Remove scale factors and align with hand
            //https://docs.unity3d.com/ScriptReference/Transform-lossyScale.html
            weapon.localPosition = Vector3.zero;
            weapon.localRotation = Quaternion.identity;
            weapon.localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// Looks up the component lazily, so ChangeWeapon works even if OnAwake has not run yet.
        /// </summary>
        public PlayerFullbodyAnimation PlayerFullbodyAnimation
        {
            get
            {
                if (m_PlayerFullBodyAnimation == null)
                    m_PlayerFullBodyAnimation = GetComponent<PlayerFullbodyAnimation>();
                return m_PlayerFullBodyAnimation;
            }
        }

        /// <summary>
        /// Returns the active weapon when it is a gun or pistol. Otherwise it falls back to the
        /// RIFLES slot, so gun effects still find a gun while a knife or grenade is held.
        /// </summary>
        private FullBodyGun CurrentGun
        {
            get
            {
                if (PlayerController.FullBodyWeapon.weaponCategory == WeaponCategory.Gun || 
                    PlayerController.FullBodyWeapon.weaponCategory == WeaponCategory.Pistol)
                    return (FullBodyGun)PlayerController.FullBodyWeapon.weapon;
                else         
                    return (FullBodyGun)PlayerController.playerFullBodyWeaponArray[(int)WeaponType.RIFLES].weapon;          
            }
        }

        /// <summary>
        /// Reads the fixed KNIFE slot, whichever weapon is active.
        /// </summary>
        private FullBodyKnife CurrentKnife
        {
            get
            {
                return (FullBodyKnife)PlayerController.playerFullBodyWeaponArray[(int)WeaponType.KNIFE].weapon;
            }
        }

        public FullBodyGrenade CurrentGrenade
        {
            get
            {
                return (FullBodyGrenade)PlayerController.playerFullBodyWeaponArray[(int)WeaponType.GRENADE].weapon;
            }
        }

        /// <summary>
        /// Turns the flash on only when it is off, and notifies the icon manager on every call
        /// while a gun exists.
        /// </summary>
        public void ShowMuzzleEffect()
        {
            if (CurrentGun != null)
            {
                if(CurrentGun.muzzleFlash.activeSelf==false)
                {
                    CurrentGun.muzzleFlash.SetActive(true);
                }
                playerIconManager.OnStartFireReaction();
            }
        }

        public void ShowBulletRay()
        {
            if (CurrentGun != null)
            {                
                // The ray copies the bullet spawn point's world position and rotation at the
                // moment of the call.
                CurrentGun.bulletRay.Spawn(CurrentGun.bulletSpawn.position, CurrentGun.bulletSpawn.rotation);
            }
        }


        public StoreCharacter StoreCharacter
        {
            get { return storeCharacter; }
        }

        /// <summary>
        /// Gun and pistol shots play sound only. Knife and grenade also start the fire animation,
        /// and only the knife plays a clip. Any other category does nothing.
        /// </summary>
        public void Fire()
        {
            switch (PlayerController.FullBodyWeapon.weaponCategory)
            {
                case WeaponCategory.Gun:
                case WeaponCategory.Pistol:
                    if (CurrentGun != null)
                    {
                        m_AudioSource.PlayOneShot(CurrentGun.fireClip);
                    }
                    break;
                case WeaponCategory.Knife:
                    if (CurrentKnife != null)
                    {
                        m_PlayerFullBodyAnimation.Fire();
                        m_AudioSource.PlayOneShot(CurrentKnife.fireClip);
                    }
                    break;
                case WeaponCategory.Grenade:
                    if (CurrentGrenade != null)
                    {
                        m_PlayerFullBodyAnimation.Fire();
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Only guns and pistols have a dry-fire clip. Grenades and every other category stay
        /// silent.
        /// </summary>
        public void PlayDryFireAudio()
        {
            switch (PlayerController.FullBodyWeapon.weaponCategory)
            {
                case WeaponCategory.Gun:
                case WeaponCategory.Pistol:
                    if (CurrentGun != null)
                        m_AudioSource.PlayOneShot(CurrentGun.dryFireClip);
                    break;
                case WeaponCategory.Grenade:
                    break;
                default: break;
            }
        }

        public void ReloadGun()
        {
            // The reload animation starts even when no gun is found. Only the sound depends on
            // CurrentGun.
            m_PlayerFullBodyAnimation.Reload();
            if (CurrentGun != null)
                m_AudioSource.PlayOneShot(CurrentGun.reloadClip);
        }

        public void EnableCrouch()
        {
            m_PlayerFullBodyAnimation.EnableCrouch();
        }

        public void DisableCrouch()
        {
            m_PlayerFullBodyAnimation.DisableCrouch();
        }

        /// <summary>
        /// Runs only on remote copies, because the owning client sets its own weapon elsewhere. The
        /// int is cast to WeaponType, so its value must match the enum.
        /// </summary>
        public void ChangeWeapon(int weaponType)
        {
            if(PhotonView.isMine==false)
            {
                PlayerFullbodyAnimation.ChangeWeapon();
                PlayerFullbodyAnimation.SetWeaponType((WeaponType)weaponType);
                PlayerController.currentWeaponType = (WeaponType)weaponType;
            }
        }

        /// <summary>
        /// Affects only renderers gathered by AddRenderer. If that method was never called, the
        /// list is empty and nothing changes.
        /// </summary>
        public void ToggleRenderer(bool toggle)
        {
            for(int i=0; i<rendererArray.Count; i++)
            {
                rendererArray[i].enabled = toggle;
            }
        }

    }

}
