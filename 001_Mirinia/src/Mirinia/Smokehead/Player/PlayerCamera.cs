using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's first-person camera: it lowers when crouching, follows the held weapon's zoom,
    /// and is put away when the player dies.
    /// </summary>
    public class PlayerCamera : MonoBehaviour
    {
        [SerializeField] private Camera playerCamera;
        [SerializeField] private float crouchDrop = 0.6f;
        [SerializeField] private float defaultFieldOfView = 60f;
        private Vector3 standPosition;
        private PlayerHand currentHand;

        public void OnAwake()
        {
            standPosition = transform.localPosition;
            playerCamera.fieldOfView = defaultFieldOfView;
        }

        public void OnUpdate()
        {
            if (currentHand != null && !currentHand.Weapon.isZooming)
                playerCamera.fieldOfView = defaultFieldOfView;
        }

        public void SetWeapon(PlayerHand hand)
        {
            currentHand = hand;
            playerCamera.gameObject.SetActive(true);
        }

        /// <summary>
        /// The view is reset while the weapon is changed.
        /// </summary>
        public void ChangeWeapon()
        {
            playerCamera.fieldOfView = defaultFieldOfView;
        }

        public void Die()
        {
            playerCamera.gameObject.SetActive(false);
        }

        public void Crouch(bool isCrouch)
        {
            transform.localPosition = isCrouch ? standPosition + Vector3.down * crouchDrop : standPosition;
        }
    }
}
