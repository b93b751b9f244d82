/*
 * Drives the body's Animator by parameter name: triggers for one-off actions, bools for crouch and
 * death, and an integer for the weapon type. Crouch and weapon type are also kept in fields so
 * SerializeState can send them, and a receiving client applies the two values it reads.
 */
using Mirinia.Smokehead.Store;
using UnityEngine;

namespace Mirinia.Smokehead.Player.Animation
{
    /// <summary>
    /// The full body's animator (what other players see): firing, reloading, crouching, the weapon
    /// held and dying; the owner's crouch and weapon are sent to the other clients.
    /// </summary>
    public class PlayerFullbodyAnimation : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        private bool isCrouching;
        private WeaponType weaponType;

        /// <summary>
        /// The body starts alive.
        /// </summary>
        public void OnAwake()
        {
            animator.SetBool("Dead", false);
        }

        public void Fire()
        {
            animator.SetTrigger("Fire");
        }

        public void Reload()
        {
            animator.SetTrigger("Reload");
        }

        public void ChangeWeapon()
        {
            animator.SetTrigger("ChangeWeapon");
        }

        public void EnableCrouch()
        {
            SetCrouch(true);
        }

        public void DisableCrouch()
        {
            SetCrouch(false);
        }

        void SetCrouch(bool crouch)
        {
            isCrouching = crouch;
            animator.SetBool("Crouch", crouch);
        }

        public void SetWeaponType(WeaponType type)
        {
            weaponType = type;
            // Setting a weapon also clears Dead, so it brings a dead body back to an alive pose.
            animator.SetBool("Dead", false);
            animator.SetInteger("WeaponType", (int)type);
        }

        public void Die()
        {
            animator.SetBool("Dead", true);
        }

        public void SerializeState(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                // A bool then an int go out; the read below takes them in this same order, since
                // stream values carry no names.
                stream.SendNext(isCrouching);
                stream.SendNext((int)weaponType);
            }
            else
            {
                SetCrouch((bool)stream.ReceiveNext());
                // The received weapon is applied without clearing Dead, unlike SetWeaponType.
                weaponType = (WeaponType)(int)stream.ReceiveNext();
                animator.SetInteger("WeaponType", (int)weaponType);
            }
        }
    }
}
