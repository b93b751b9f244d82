using Mirinia.Smokehead.Store;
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
        /// A weapon's hit on this player. The owner's client takes it: the body part's (or the
        /// grenade's, the knife's) resistance lowers the damage, the armour takes it first and the
        /// health the rest; at no health the player dies with the shooter's card. The other
        /// clients get the new health through the view.
        /// </summary>
        [PunRPC]
        private void OnHit(string hitTag, Vector3 hitPoint, string weaponId, float damage, int playerIdWhoFired)
        {
            if (!playerController.PhotonView.isMine || !playerController.IsAlive)
                return;

            WeaponCategory weaponCategory = DataManager.instance.GetWeapon(weaponId).WeaponCategory;
            float taken = damage * (1f - Resistance(hitTag, weaponCategory) / 100f);
            int hit = Mathf.RoundToInt(taken);
            int absorbed = Mathf.Min(playerController.ArmorHealth, hit);
            playerController.ArmorHealth -= absorbed;
            playerController.Health -= hit - absorbed;

            playerController.ShowBloodEffectOnUI();
            if (playerController.Health <= 0)
            {
                playerController.Health = 0;
                playerController.OnPlayerDie(taken, hitTag, hitPoint, weaponCategory, weaponId, playerIdWhoFired);
            }
            playerController.UpdateHealthOnUI();
        }

        private float Resistance(string hitTag, WeaponCategory weaponCategory)
        {
            if (weaponCategory == WeaponCategory.Grenade)
                return playerController.GrenadeDamageResistancePercentage;
            if (weaponCategory == WeaponCategory.Knife)
                return playerController.KnifeDamageResistancePercentage;
            switch (hitTag)
            {
                case "Head": return playerController.HeadDamageResistancePercentage;
                case "Hand": return playerController.HandDamageResistancePercentage;
                case "Leg": return playerController.LegDamageResistancePercentage;
                default: return playerController.TorsoDamageResistancePercentage;
            }
        }

        /// <summary>
        /// The player took another weapon: the other clients' copy holds its model.
        /// </summary>
        [PunRPC]
        private void ChangeWeapon(int weaponType)
        {
            playerFullbody.ChangeWeapon(weaponType);
            if (!playerController.PhotonView.isMine)
                playerController.ChangeFullBodyWeapon();
        }

        // What the owner's weapon did, as the other clients see and hear it on the full body (the
        // owner's own full body is hidden; its hands show it).
        [PunRPC]
        private void OnFire()
        {
            if (!playerController.PhotonView.isMine)
                playerFullbody.Fire();
            else
                playerController.m_CurrentHand.playerHandAnimation.Fire();
        }

        [PunRPC]
        private void ShowMuzzleEffect()
        {
            if (!playerController.PhotonView.isMine)
            {
                playerFullbody.ShowMuzzleEffect();
                playerFullbody.ShowBulletRay();
            }
        }

        [PunRPC]
        private void Reload()
        {
            if (!playerController.PhotonView.isMine)
                playerFullbody.ReloadGun();
            else
                playerController.m_CurrentHand.playerHandAnimation.Reload();
        }

        [PunRPC]
        private void PlayDryFireClip()
        {
            if (!playerController.PhotonView.isMine)
                playerFullbody.PlayDryFireAudio();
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
