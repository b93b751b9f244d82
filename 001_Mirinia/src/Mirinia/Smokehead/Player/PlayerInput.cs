using Mirinia.Inputcontrol;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's controls: the touch buttons (and the host's typed presses) start and stop the
    /// player's actions, the HUD's joystick gives the move direction and a drag on the touch screen
    /// (the "Mouse" axes) the look.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        public PlayerAction PlayerAction { get; } = new PlayerAction();
        private LFJoystick joyStick;

        /// <summary>
        /// The move direction, x sideways and z forward, each from -1 to 1.
        /// </summary>
        public Vector3 InputMove { get; private set; }

        /// <summary>
        /// How far the view turns this frame: x around the up axis, y up and down, before the aim
        /// sensitivity.
        /// </summary>
        public Vector2 InputLook { get; private set; }

        public void Fire()
        {
            PlayerAction.StartFireAction();
        }

        public void StopFire()
        {
            PlayerAction.StopFireAction();
        }

        public void Reload()
        {
            PlayerAction.StartReloadAction();
            PlayerAction.StopReloadAction();
        }

        public void Zoom()
        {
            PlayerAction.StartZoomAction();
            PlayerAction.StopZoomAction();
        }

        public void Crouch()
        {
            PlayerAction.StartCrouchAction();
        }

        public void StandUp()
        {
            PlayerAction.StopCrouchAction();
        }

        public void Grenade()
        {
            PlayerAction.StartGrenadeAction();
        }

        public void ThrowGrenade()
        {
            PlayerAction.StopGrenadeAction();
        }

        public void Knife()
        {
            PlayerAction.StartChangeKnifeAction();
            PlayerAction.StopChangeKnifeAction();
        }

        public void PrimaryWeapon()
        {
            PlayerAction.StartChangePrimaryWeaponAction();
            PlayerAction.StopChangePrimaryWeaponAction();
        }

        public void SecondaryWeapon()
        {
            PlayerAction.StartChangeSecondaryWeaponAction();
            PlayerAction.StopChangeSecondaryWeaponAction();
        }

        public void NextWeapon()
        {
            PlayerAction.StartNextWeaponAction();
            PlayerAction.StopNextWeaponAction();
        }

        public void PreviousWeapon()
        {
            PlayerAction.StartPreviousWeaponAction();
            PlayerAction.StopPreviousWeaponAction();
        }

        void Update()
        {
            // The joystick is on the HUD, which shows once the player is in the match.
            if (joyStick == null)
                joyStick = FindObjectOfType<LFJoystick>();
            Vector2 stick = joyStick == null ? Vector2.zero : joyStick.Value;
            InputMove = new Vector3(stick.x, 0f, stick.y);
            InputLook = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }
    }
}
