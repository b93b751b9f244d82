using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's controls: the touch buttons (and the host's typed presses) start and stop the
    /// player's actions, and the joystick gives the move direction.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        public PlayerAction PlayerAction { get; } = new PlayerAction();

        /// <summary>
        /// The move direction, x sideways and z forward, each from -1 to 1.
        /// </summary>
        public Vector3 InputMove { get; private set; }

        /// <summary>
        /// How far the view turns this frame: x around the up axis, y up and down, in degrees.
        /// </summary>
        public Vector2 InputLook { get; private set; }

        public void Move(float x, float z) { InputMove = Vector3.ClampMagnitude(new Vector3(x, 0f, z), 1f); }
        public void Look(float yaw, float pitch) { InputLook = new Vector2(yaw, pitch); }

        public void Fire() { PlayerAction.StartFireAction(); }
        public void StopFire() { PlayerAction.StopFireAction(); }
        public void Reload() { PlayerAction.StartReloadAction(); PlayerAction.StopReloadAction(); }
        public void Zoom() { PlayerAction.StartZoomAction(); PlayerAction.StopZoomAction(); }
        public void Crouch() { PlayerAction.StartCrouchAction(); }
        public void StandUp() { PlayerAction.StopCrouchAction(); }
        public void Jump() { PlayerAction.StartJumpAction(); PlayerAction.StopJumpAction(); }
        public void Grenade() { PlayerAction.StartGrenadeAction(); }
        public void ThrowGrenade() { PlayerAction.StopGrenadeAction(); }
        public void Knife() { PlayerAction.StartChangeKnifeAction(); PlayerAction.StopChangeKnifeAction(); }
        public void PrimaryWeapon() { PlayerAction.StartChangePrimaryWeaponAction(); PlayerAction.StopChangePrimaryWeaponAction(); }
        public void SecondaryWeapon() { PlayerAction.StartChangeSecondaryWeaponAction(); PlayerAction.StopChangeSecondaryWeaponAction(); }
        public void NextWeapon() { PlayerAction.StartNextWeaponAction(); PlayerAction.StopNextWeaponAction(); }
        public void PreviousWeapon() { PlayerAction.StartPreviousWeaponAction(); PlayerAction.StopPreviousWeaponAction(); }

        void LateUpdate()
        {
            // A look is a turn for one frame.
            InputLook = Vector2.zero;
        }
    }
}
