using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// Receives the player's RPCs on its root and hands each to the script that does that work.
    /// </summary>
    public class PlayerRPC : MonoBehaviour
    {
        private PlayerController playerController;
        private PlayerFullbody playerFullbody;

        public void OnAwake()
        {
            playerController = GetComponent<PlayerController>();
            playerFullbody = GetComponentInChildren<PlayerFullbody>(true);
        }

        /// <summary>
        /// The round is over: the player stops playing until the next round's respawn; the other
        /// clients' copy of it is put away, as a dead body is.
        /// </summary>
        [PunRPC]
        private void OnGameOverRPC()
        {
            if (playerController.PhotonView.isMine)
                playerController.OnPlayerDie();
            else
                playerController.DisablePlayer();
        }
    }
}
