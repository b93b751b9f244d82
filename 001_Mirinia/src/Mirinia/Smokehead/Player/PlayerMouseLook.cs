/*
 * Turns the player each update by the look input scaled by the sensitivity read from the saved
 * player settings. Yaw rotates the whole root, while pitch is accumulated, clamped and applied to
 * the camera's parent. Looking is off until OnStart and off again at death. OnRespawn recenters
 * the pitch and turns looking back on.
 */
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// Turns the player with the look input: the body around the up axis, the camera up and down.
    /// </summary>
    public class PlayerMouseLook : PlayerBaseNetwork
    {
        [SerializeField] private Transform cameraParent;
        [SerializeField] private float sensitivity = 1f;
        [SerializeField] private float maxPitch = 80f;
        private float pitch;
        private bool canLook;

        public override void OnAwake()
        {
            sensitivity = DataManager.instance.playerData.playerSettings.mouseSenstivity;
        }

        public void OnStart()
        {
            canLook = true;
        }

        public void OnUpdate()
        {
            if (!canLook)
                return;
            Vector2 look = PlayerInput.InputLook * sensitivity;
            Transform.root.Rotate(0f, look.x, 0f);
            // Subtracting makes a positive y input tilt the view up; with maxPitch 80, a pitch of
            // 75 and a look.y of -10 give 85, which is clamped to 80.
            pitch = Mathf.Clamp(pitch - look.y, -maxPitch, maxPitch);
            if (cameraParent != null)
                cameraParent.localRotation = Quaternion.Euler(pitch, 0f, 0f);
        }

        public override void OnPlayerDie()
        {
            canLook = false;
        }

        public void OnRespawn()
        {
            pitch = 0f;
            if (cameraParent != null)
                cameraParent.localRotation = Quaternion.identity;
            canLook = true;
        }
    }
}
