using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// A script on a part of the player's body (a hand's weapon): it reaches the player's root, its
    /// network view and its effects, and follows the player's life.
    /// </summary>
    public class PlayerBase : MiriniaMonoBehaviour
    {
        private PhotonView photonView;
        private PlayerEffects playerEffects;

        public Transform Root
        {
            get
            {
                return Transform.root;
            }
        }

        public PhotonView PhotonView
        {
            get
            {
                if (photonView == null)
                    photonView = Root.GetComponent<PhotonView>();
                return photonView;
            }
        }

        public PlayerEffects PlayerEffects
        {
            get
            {
                if (playerEffects == null)
                    playerEffects = Root.GetComponentInChildren<PlayerEffects>(true);
                return playerEffects;
            }
        }

        /// <summary>
        /// Each frame while its hand is held; a part with nothing to do each frame keeps this.
        /// </summary>
        public virtual void OnUpdate()
        {
        }

        public virtual void OnLateUpdate()
        {
        }

        public virtual void OnRespawn()
        {
        }

        public virtual void OnPlayerDie()
        {
        }
    }
}
