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
    }
}
