/*
 * Gives a hand's scripts lazy access to the hand's weapon and to the player's input. Each is
 * looked up on first use and then cached. It also supplies empty virtual hooks for awake, update,
 * death and respawn, which subclasses override as they need.
 */
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Weapon;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// A script of a hand: it reaches the hand's weapon, its category and the player's input, and
    /// follows the hand's life.
    /// </summary>
    public class PlayerHandBase : MiriniaMonoBehaviour
    {
        private WeaponBase handWeapon;
        private PlayerInput playerInput;

        protected WeaponBase weapon
        {
            get
            {
                // The search includes inactive children, so a weapon under a disabled object is
                // still found.
                if (handWeapon == null)
                    handWeapon = GetComponentInChildren<WeaponBase>(true);
                return handWeapon;
            }
        }

        public WeaponCategory WeaponCategory
        {
            get
            {
                return weapon.GetWeaponCategory();
            }
        }

        protected PlayerInput PlayerInput
        {
            get
            {
                // The search starts from the hierarchy's root, so the input is found wherever the
                // hand is parented under the player.
                if (playerInput == null)
                    playerInput = Transform.root.GetComponentInChildren<PlayerInput>(true);
                return playerInput;
            }
        }

        public virtual void OnAwake()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnPlayerDie()
        {
        }

        public virtual void OnRespawn()
        {
        }
    }
}
