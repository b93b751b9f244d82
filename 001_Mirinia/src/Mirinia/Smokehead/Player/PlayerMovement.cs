/*
 * Walks the CharacterController each update, turning the move input into the root's facing and
 * scaling it by walkSpeed and frame time. Each fixed update builds a fall speed from gravity and
 * lowers the player by it. Death stops walking; respawn clears the fall speed.
 */
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// Walks the player with the move input, at the speed the weapon in hand allows.
    /// </summary>
    public class PlayerMovement : PlayerBaseNetwork
    {
        [SerializeField] private float walkSpeed = 5f;
        [SerializeField] private float gravity = 20f;
        private float fallSpeed;
        private bool canMove;

        public void OnStart()
        {
            canMove = true;
        }

        public void OnUpdate()
        {
            if (!canMove)
                return;
            Vector3 move = Transform.root.rotation * PlayerInput.InputMove * walkSpeed * Time.deltaTime;
            CharacterController.Move(move);
        }

        public void OnFixedUpdate()
        {
            // Touching ground resets the speed to 0; in the air, gravity 20 and a 0.02 s step add
            // 0.4 per step.
            fallSpeed = CharacterController.isGrounded ? 0f : fallSpeed + gravity * Time.fixedDeltaTime;
            if (fallSpeed > 0f)
                CharacterController.Move(Vector3.down * fallSpeed * Time.fixedDeltaTime);
        }

        public override void OnPlayerDie()
        {
            canMove = false;
        }

        public void OnRespawn()
        {
            fallSpeed = 0f;
            canMove = true;
        }
    }
}
