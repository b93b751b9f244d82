using System.Collections;
using Mirinia.Smokehead.Store;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The hand's animations. Nothing is animated here: each one ends at once (putting a weapon
    /// away, in the next frame), and what its events do (the switched hand shown, the reloaded
    /// magazine, the knife's strike) happens then.
    /// </summary>
    public class PlayerHandAnimation : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        private PlayerHand hand;

        public void OnAwake(PlayerHand playerHand)
        {
            hand = playerHand;
        }

        /// <summary>
        /// The weapon is put away; at the end (the next frame here) the hand the player switched to
        /// is taken.
        /// </summary>
        public void ChangeWeapon()
        {
            animator.SetTrigger("ChangeWeapon");
            StartCoroutine(WeaponPutAway());
        }

        IEnumerator WeaponPutAway()
        {
            yield return null;
            hand.Transform.root.GetComponent<PlayerController>().ChangeHand();
        }

        /// <summary>
        /// The weapon's fire; a knife's swing strikes (its animation's event): the knife's ray deals the blow.
        /// </summary>
        public void Fire()
        {
            animator.SetTrigger("Fire");
            if (hand.WeaponCategory == WeaponCategory.Knife)
                hand.Weapon.RaycastWeapon();
        }

        public void Zoom(bool isZooming)
        {
            animator.SetBool("Zoom", isZooming);
        }

        /// <summary>
        /// The magazine is changed; at the end the weapon is refilled and can fire again.
        /// </summary>
        public void Reload()
        {
            animator.SetTrigger("Reload");
            hand.OnReloadCompleted();
        }
    }
}
