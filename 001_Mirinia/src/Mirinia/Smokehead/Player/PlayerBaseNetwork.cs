/*
 * Gives a player script cached access to the player's network view and its sibling scripts. Each
 * property searches under Transform.root the first time it is read and keeps what it found;
 * InitBase clears all the caches so the next reads search the current root again. The lifecycle
 * hooks and every IPlayerReaction member are empty virtual methods, so a subclass overrides only
 * what it handles and the rest do nothing.
 */
using Mirinia.Smokehead.Player.Interface;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// A networked player script: it reaches the player's view and the player's other scripts on the
    /// player's root, and reacts to the player's actions (a reaction it does not override does
    /// nothing for it).
    /// </summary>
    public class PlayerBaseNetwork : MiriniaMonoBehaviour, IPlayerReaction
    {
        /// <summary>
        /// Caches for the properties below; null means not yet looked up, cleared by InitBase, or
        /// not found.
        /// </summary>
        private PhotonView photonView;
        private PlayerInput playerInput;
        private PlayerMouseLook playerMouseLook;
        private PlayerMovement playerMovement;
        private PlayerEffects playerEffects;
        private PlayerRPC playerRPC;
        private PlayerSound playerSound;
        private CharacterController characterController;
        private PlayerController playerController;

        // Each is found on the player's root the first time it is asked for, so a script may use
        // them in its Awake before InitBase has run.
        public PhotonView PhotonView
        {
            get
            {
                // This uses Unity's null check, so a cached component that has since been
                // destroyed also counts as null and is searched for again.
                if (photonView == null)
                {
                    // Unlike the other properties, the view is looked up on the root object alone,
                    // not on its children.
                    photonView = Transform.root.GetComponent<PhotonView>();
                }
                return photonView;
            }
        }

        public PlayerInput PlayerInput
        {
            get
            {
                if (playerInput == null)
                {
                    // When nothing under the root has this script, Find returns null, the cache
                    // stays empty and every later read searches again.
                    playerInput = Find<PlayerInput>();
                }
                return playerInput;
            }
        }

        public PlayerMouseLook PlayerMouseLook
        {
            get
            {
                if (playerMouseLook == null)
                {
                    playerMouseLook = Find<PlayerMouseLook>();
                }
                return playerMouseLook;
            }
        }

        public PlayerMovement PlayerMovement
        {
            get
            {
                if (playerMovement == null)
                {
                    playerMovement = Find<PlayerMovement>();
                }
                return playerMovement;
            }
        }

        public PlayerEffects PlayerEffects
        {
            get
            {
                if (playerEffects == null)
                {
                    playerEffects = Find<PlayerEffects>();
                }
                return playerEffects;
            }
        }

        public PlayerRPC PlayerRPC
        {
            get
            {
                if (playerRPC == null)
                {
                    playerRPC = Find<PlayerRPC>();
                }
                return playerRPC;
            }
        }

        public PlayerSound PlayerSound
        {
            get
            {
                if (playerSound == null)
                {
                    playerSound = Find<PlayerSound>();
                }
                return playerSound;
            }
        }

        public CharacterController CharacterController
        {
            get
            {
                if (characterController == null)
                {
                    // The root itself counts too: GetComponentInChildren checks the object it is
                    // called on before its children.
                    characterController = Find<CharacterController>();
                }
                return characterController;
            }
        }

        public PlayerController PlayerController
        {
            get
            {
                if (playerController == null)
                {
                    playerController = Find<PlayerController>();
                }
                return playerController;
            }
        }

        /// <summary>
        /// With includeInactive true, components on disabled children are found as well; if several
        /// match, the first found is kept.
        /// </summary>
        T Find<T>()
        {
            return Transform.root.GetComponentInChildren<T>(true);
        }

        /// <summary>
        /// Binds the script to the player it now belongs to: the player's scripts are found again on
        /// its root when next asked for (a copy made by Instantiate must not keep the prefab's).
        /// </summary>
        public void InitBase()
        {
            // Every cached field is cleared here; a cache added above but left out of this list
            // would keep pointing at the earlier player's component.
            photonView = null;
            playerInput = null;
            playerMouseLook = null;
            playerMovement = null;
            playerEffects = null;
            playerRPC = null;
            playerSound = null;
            characterController = null;
            playerController = null;
        }

        public virtual void OnAwake()
        {
        }

        /// <summary>
        /// Empty by default; an override that sends values while stream.isWriting must receive them
        /// in the same order and types otherwise, as PlayerFullbodyAnimation does.
        /// </summary>
        public virtual void SerializeState(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        /// <summary>
        /// Empty here; a subclass that must stop or reset on death overrides it.
        /// </summary>
        public virtual void OnPlayerDie()
        {
        }

        public virtual void OnStartJumpReaction()
        {
        }

        public virtual void OnStopJumpReaction()
        {
        }

        public virtual void OnStartCrouchReaction()
        {
        }

        public virtual void OnStopCrouchReaction()
        {
        }

        public virtual void OnStartFireReaction()
        {
        }

        public virtual void OnStopFireReaction()
        {
        }

        public virtual void OnStartZoomReaction()
        {
        }

        public virtual void OnStopZoomReaction()
        {
        }

        public virtual void OnStartReloadReaction()
        {
        }

        public virtual void OnStopReloadReaction()
        {
        }

        public virtual void OnGrenadePinOutReaction()
        {
        }

        public virtual void OnGrenadeThrowReaction()
        {
        }

        public virtual void OnStartPrimaryWeaponChangeReaction()
        {
        }

        public virtual void OnStopPrimaryWeaponChangeReaction()
        {
        }

        public virtual void OnStartSecondaryWeaponChangeReaction()
        {
        }

        public virtual void OnStopSecondaryWeaponChangeReaction()
        {
        }

        public virtual void OnStartKnifeChangeReaction()
        {
        }

        public virtual void OnStopKnifeChangeReaction()
        {
        }

        /// <summary>
        /// These two keep the interface's Action suffix, so an override must use these exact names.
        /// </summary>
        public virtual void OnStartNextWeaponAction()
        {
        }

        public virtual void OnStopNextWeaponAction()
        {
        }

        public virtual void OnStartPreviousWeaponAction()
        {
        }

        public virtual void OnStopPreviousWeaponAction()
        {
        }
    }
}
