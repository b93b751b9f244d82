/*
 * Shows hit feedback for shots fired by this player: blood on body hits, and impact effects plus
 * bullet-hole decals on tagged surfaces. OnHitByWeapon routes a raycast hit by collider tag. Body
 * parts go to the hit player, either as an OnHit RPC sent through the Photon server or, for a
 * teammate outside deathmatch, as blood only. Surfaces go to ShowEffect, which spawns from the
 * per-surface pooled prefabs in the effect list. OnAwake fills the cement, metal and wood entries
 * of that list from GameManager's pools. Spawned holes enter a first-in, first-out list capped at
 * maxBulletHoleVisible.
 */
using System.Collections.Generic;
using UnityEngine;

using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;

namespace Mirinia.Smokehead.Player
{
    public class PlayerEffects : PlayerBaseNetwork
    {
        [SerializeField] EffectList effect;
        [SerializeField] int maxBulletHoleVisible;

        /// <summary>
        /// Holes in spawn order, oldest first; only UpdateBulletHoleList adds or removes entries.
        /// </summary>
        private List<GameObject> bulletHoleList = new List<GameObject>();
        /// <summary>
        /// Reset to null at the start of the RaycastHit overload of ShowEffect, so a tag that
        /// spawns nothing adds nothing to the list.
        /// </summary>
        private GameObject currentBulletHole;

        static Dictionary<string, int> cement;

        static Dictionary<string, int> wood;

        static Dictionary<string, int> metal;

        /// <summary>
        /// Only the cement, metal and wood effects and their bullet holes are fetched from
        /// GameManager pools here. The other surface entries keep whatever the EffectList already
        /// holds. ShowEffect skips any surface whose impact effect is null.
        /// </summary>
        public override void OnAwake()
        {
            effect.cement = GameManager.instance.GetPooledObject(PoolType.CementEffect);
            effect.metal = GameManager.instance.GetPooledObject(PoolType.MetalEffect);
            effect.wood = GameManager.instance.GetPooledObject(PoolType.WoodEffect);
            //Bullet HOLE
            effect.bulletHoleCement = GameManager.instance.GetPooledObject(PoolType.BulletHoleCement);
            effect.bulletHoleMetal = GameManager.instance.GetPooledObject(PoolType.BulletHoleMetal);
            effect.bulletHoleWood = GameManager.instance.GetPooledObject(PoolType.BulletHoleWood);
        }

        /// <summary>
        /// Each call adds one hole, so a single removal keeps the count at the cap. For example,
        /// with maxBulletHoleVisible 3, adding a fourth hole recycles the oldest and leaves three.
        /// With a cap of 0, each new hole is recycled immediately.
        /// </summary>
        void UpdateBulletHoleList(GameObject bulletHole)
        {
            bulletHoleList.Add(bulletHole);
            if (bulletHoleList.Count > maxBulletHoleVisible)
            {
                bulletHoleList[0].Recycle();
                bulletHoleList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Moves the single shared blood object to hitPoint and activates it, so every body hit
        /// reuses that one object. Tags that are not body parts do nothing.
        /// </summary>
        public void ShowEffect(string hitTag, Vector3 hitPoint)
        {
            switch (hitTag)
            {
                case "Head":
                case "Hand":
                case "Leg":
                case "Torso":
                    effect.blood.transform.position = hitPoint;
                    effect.blood.SetActive(true);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// With showEffect false, no branch spawns anything, so currentBulletHole stays null and
        /// the list is left unchanged; OnHitByWeapon uses this for knife hits. Each surface branch
        /// spawns only when the impact effect for that surface is set.
        /// </summary>
        public void ShowEffect(string hitTag, RaycastHit hit, bool showEffect)
        {
            currentBulletHole = null;
            Vector3 newHitPoint = hit.point + (hit.normal * 0.01f); //Move this 1 centimeter towards normal to archive more natural bulletHole than before
            switch (hitTag)
            {
                case "Cement":
                    if (showEffect)
                    {
                        if (effect.cement != null)
                        {
                            effect.cement.Spawn(newHitPoint);
                            // LookRotation(hit.normal) points the decal's forward axis along the
                            // surface normal.
                            currentBulletHole = effect.bulletHoleCement.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Metal":
                    if (showEffect)
                    {
                        if (effect.metal != null)
                        {
                            effect.metal.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleMetal.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Wood":
                    if (showEffect)
                    {
                        if (effect.wood != null)
                        {
                            effect.wood.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleWood.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Glass":
                    if (showEffect)
                    {
                        if (effect.glass != null)
                        {
                            effect.glass.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleGlass.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Tin":
                    if (showEffect)
                    {
                        if (effect.tin != null)
                        {
                            effect.tin.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleTin.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Container":
                    if (showEffect)
                    {
                        if (effect.container != null)
                        {
                            effect.container.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleContainer.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Vehicle":
                    if (showEffect)
                    {
                        if (effect.vehicle != null)
                        {
                            effect.vehicle.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleVehicle.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "CardBoard":
                    if (showEffect)
                    {
                        if (effect.cardBoard != null)
                        {
                            effect.cardBoard.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleCardBoard.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Pipe":
                    if (showEffect)
                    {
                        if (effect.pipe != null)
                        {
                            effect.pipe.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHolePipe.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "ACDuct":
                    if (showEffect)
                    {
                        if (effect.acDuct != null)
                        {
                            effect.acDuct.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleACDuct.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;

                case "NetFence":
                    if (showEffect)
                    {
                        if (effect.netFence != null)
                        {
                            effect.netFence.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHoleNetFence.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                case "Plastic":

                    if (showEffect)
                    {
                        if (effect.plastic != null)
                        {
                            effect.plastic.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHolePlastic.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;

                case "Polythene":
                    if (showEffect)
                    {
                        if (effect.polythene != null)
                        {
                            effect.polythene.Spawn(newHitPoint);
                            currentBulletHole = effect.bulletHolePolythene.Spawn(newHitPoint, Quaternion.LookRotation(hit.normal));
                        }
                    }
                    break;
                default:
                    break;
            }

            // Only holes that were actually spawned enter the capped list.
            if (currentBulletHole != null)
            {
                UpdateBulletHoleList(currentBulletHole);
            }
        }

        /// <summary>
        /// The collider tag decides the whole outcome. A collider with any other tag, or a body hit
        /// on a player who is not alive, produces no effect and no network call.
        /// </summary>
        public void OnHitByWeapon(RaycastHit hit, string weaponId, float damage)
        {
            switch (hit.collider.tag)
            {
                case "Head":
                case "Hand":
                case "Leg":
                case "Torso":
                    // Looks up PlayerController on the root of the hit collider's hierarchy, so a
                    // body part collider on any child object resolves to its player.
                    PlayerController hittedPlayer = hit.collider.transform.root.GetComponent<PlayerController>();

                    if (hittedPlayer.PlayerController.IsAlive)
                    {
                        if (GameManager.instance.GameType == MPGameType.DeathMatch)
                        {
                            // In deathmatch, every living player can be damaged. The RPC goes to
                            // all clients via the server with the part tag, point, weapon ID,
                            // damage and this client's Photon player ID.
                            hittedPlayer.PhotonView.RPC("OnHit", PhotonTargets.AllViaServer, hit.collider.tag, hit.point, weaponId, damage, PhotonNetwork.player.ID);
                        }
                        else
                        {
                            // In other modes, hitting a teammate only shows blood on this client
                            // and sends no damage RPC.
                            if (hittedPlayer.Team == this.PlayerController.Team)
                            {
                                hittedPlayer.PlayerEffects.ShowEffect(hit.transform.tag, hit.point);
                            }
                            else
                            {
                                hittedPlayer.PhotonView.RPC("OnHit", PhotonTargets.AllViaServer, hit.collider.tag, hit.point, weaponId, damage, PhotonNetwork.player.ID);
                            }

                        }
                    }
                    break;

                case "Cement":
                case "Metal":
                case "Wood":
                case "Glass":
                case "Tin":
                case "Container":
                case "Vehicle":
                case "CardBoard":

                case "Pipe":
                case "ACDuct":
                case "NetFence":
                case "Plastic":
                case "Polythene":

                    // Knife hits on surfaces pass showEffect false, which leaves no impact effect
                    // and no hole.
                    if (DataManager.instance.IsKnife(weaponId))
                    {
                        ShowEffect(hit.collider.tag, hit, false);
                    }
                    else
                    {
                        ShowEffect(hit.collider.tag, hit, true);
                    }
                    break;
                default:
                    break;
            }
        }

    }
}
