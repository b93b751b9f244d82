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
        public PhotonView PhotonView { get { return photonView ?? (photonView = Transform.root.GetComponent<PhotonView>()); } }
        public PlayerInput PlayerInput { get { return playerInput ?? (playerInput = Find<PlayerInput>()); } }
        public PlayerMouseLook PlayerMouseLook { get { return playerMouseLook ?? (playerMouseLook = Find<PlayerMouseLook>()); } }
        public PlayerMovement PlayerMovement { get { return playerMovement ?? (playerMovement = Find<PlayerMovement>()); } }
        public PlayerEffects PlayerEffects { get { return playerEffects ?? (playerEffects = Find<PlayerEffects>()); } }
        public PlayerRPC PlayerRPC { get { return playerRPC ?? (playerRPC = Find<PlayerRPC>()); } }
        public PlayerSound PlayerSound { get { return playerSound ?? (playerSound = Find<PlayerSound>()); } }
        public CharacterController CharacterController { get { return characterController ?? (characterController = Find<CharacterController>()); } }
        public PlayerController PlayerController { get { return playerController ?? (playerController = Find<PlayerController>()); } }

        T Find<T>() { return Transform.root.GetComponentInChildren<T>(true); }

        /// <summary>
        /// Binds the script to the player it now belongs to: the player's scripts are found again on
        /// its root when next asked for (a copy made by Instantiate must not keep the prefab's).
        /// </summary>
        public void InitBase()
        {
            photonView = null; playerInput = null; playerMouseLook = null; playerMovement = null; playerEffects = null;
            playerRPC = null; playerSound = null; characterController = null; playerController = null;
        }

        public virtual void OnAwake() { }
        public virtual void SerializeState(PhotonStream stream, PhotonMessageInfo info) { }
        public virtual void OnPlayerDie() { }

        public virtual void OnStartJumpReaction() { }
        public virtual void OnStopJumpReaction() { }
        public virtual void OnStartCrouchReaction() { }
        public virtual void OnStopCrouchReaction() { }
        public virtual void OnStartFireReaction() { }
        public virtual void OnStopFireReaction() { }
        public virtual void OnStartZoomReaction() { }
        public virtual void OnStopZoomReaction() { }
        public virtual void OnStartReloadReaction() { }
        public virtual void OnStopReloadReaction() { }
        public virtual void OnGrenadePinOutReaction() { }
        public virtual void OnGrenadeThrowReaction() { }
        public virtual void OnStartPrimaryWeaponChangeReaction() { }
        public virtual void OnStopPrimaryWeaponChangeReaction() { }
        public virtual void OnStartSecondaryWeaponChangeReaction() { }
        public virtual void OnStopSecondaryWeaponChangeReaction() { }
        public virtual void OnStartKnifeChangeReaction() { }
        public virtual void OnStopKnifeChangeReaction() { }
        public virtual void OnStartNextWeaponAction() { }
        public virtual void OnStopNextWeaponAction() { }
        public virtual void OnStartPreviousWeaponAction() { }
        public virtual void OnStopPreviousWeaponAction() { }
    }
}
