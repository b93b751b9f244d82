/*
 * Networked player component that links local input to first-person weapon hands, sends health,
 * armor and alive state over Photon, and shows the owner's weapon on other clients through a
 * full-body model. On creation, every copy decodes the owner's player-data JSON to set team,
 * appearance, stats and full-body weapons. Only the owning client subscribes to input and runs
 * look, movement and camera updates. A weapon switch moves activeHandIndex, broadcasts a
 * ChangeWeapon RPC with the weapon type, and stores the index on the Photon player. Death and
 * respawn run first on the owner, then an RPC repeats them on the other copies.
 */
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Weapon;
using Newtonsoft.Json;
using UnityEngine;
using static PlayerExtension;

namespace Mirinia.Smokehead.Player
{
    public class PlayerController : PlayerBaseNetwork
    {
        [SerializeField]
        private Transform handsParent;
        [SerializeField]
        private PlayerHUD playerHUD;

        //multiple hands
        public PlayerHand[] playerHandsArray;

        /// <summary>
        /// Built in InstantiateFullbodyWeapons from rpcPlayerData, one entry per weapon.
        /// activeHandIndex points into this array and into playerHandsArray alike, so both are used
        /// as if they share order and length.
        /// </summary>
        public PlayerFullBodyWeapon[] playerFullBodyWeaponArray;

        /// <summary>
        /// The hand index from before the last switch; ChangeHand goes back to it when leaving the
        /// grenade.
        /// </summary>
        private int lastActiveIndex;
        /// <summary>
        /// Indexes both playerHandsArray and playerFullBodyWeaponArray, and is copied to the Photon
        /// player with SetCurrentHandIndex after each change.
        /// </summary>
        public int activeHandIndex;

        //main player hand where current hand is active
        public PlayerHand m_CurrentHand;

        //fullbody
        private PlayerFullBodyWeapon fullBodyWeapon;

        /// <summary>
        /// ChangeFullBodyWeapon picks the full-body weapon whose weaponType equals this value.
        /// </summary>
        [HideInInspector]
        public WeaponType currentWeaponType;

        [SerializeField]
        private PlayerFullbody fullBody;
        [SerializeField]
        private PlayerCamera playerCamera;
        [SerializeField]
        private CameraShake cameraShake;

        public Transform flagHoldPosition;

        /// <summary>
        /// Decoded from the owner's data in OnPhotonInstantiate; it stays null until then, so the
        /// stat and resistance getters below depend on that call having run.
        /// </summary>
        private RPCPlayerData rpcPlayerData;

        //networked properties

        public int health = 0;
        /// <summary>
        /// SerializeState sends this from the owner, along with health and the alive flag, and
        /// other copies overwrite their values from the stream.
        /// </summary>
        public int armorHealth = 0;
        /// <summary>
        /// Not part of the stream; it is reset from rpcPlayerData by SetPlayerProperties and
        /// lowered by SwitchWeapon when the grenade is chosen.
        /// </summary>
        public int grenadeCount = 0;

        /// <summary>
        /// Gates the owner's Update and FixedUpdate, so a dead player stops driving look and
        /// movement; it is read and written through IsAlive.
        /// </summary>
        private bool IsAliveInternal = true;

        //networking variables end

        //network pool variables
        private GameObject projectileGrenade;

        public PlayerFlag playerFlag;

        /// <summary>
        /// Taken from the first instantiation-data element in OnPhotonInstantiate and compared in
        /// IsFriend.
        /// </summary>
        public Team Team;

        /// <summary>
        /// Only the owning client subscribes to input; OnDisable removes the same ten actions, so
        /// the two lists must be kept in step.
        /// </summary>
        private void OnEnable()
        {
            if (PhotonView.isMine)
            {
                PlayerInput.PlayerAction.AddFireAction(this);
                PlayerInput.PlayerAction.AddReloadAction(this);
                PlayerInput.PlayerAction.AddZoomAction(this);
                PlayerInput.PlayerAction.AddCrouchAction(this);

                PlayerInput.PlayerAction.AddGrenadeAction(this);
                PlayerInput.PlayerAction.AddKnifeChangeAction(this);
                PlayerInput.PlayerAction.AddPrimaryWeaponChangeAction(this);
                PlayerInput.PlayerAction.AddSecondaryWeaponChangeAction(this);
                PlayerInput.PlayerAction.AddNextWeaponChangeAction(this);
                PlayerInput.PlayerAction.AddPreviousWeaponChangeAction(this);
            }
        }

        private void OnDisable()
        {
            if (PhotonView.isMine)
            {
                PlayerInput.PlayerAction.RemoveFireAction(this);
                PlayerInput.PlayerAction.RemoveReloadAction(this);
                PlayerInput.PlayerAction.RemoveZoomAction(this);
                PlayerInput.PlayerAction.RemoveCrouchAction(this);

                PlayerInput.PlayerAction.RemoveGrenadeAction(this);
                PlayerInput.PlayerAction.RemoveKnifeChangeAction(this);
                PlayerInput.PlayerAction.RemovePrimaryWeaponChangeAction(this);
                PlayerInput.PlayerAction.RemoveSecondaryWeaponChangeAction(this);
                PlayerInput.PlayerAction.RemoveNextWeaponChangeAction(this);
                PlayerInput.PlayerAction.RemovePreviousWeaponChangeAction(this);
            }
        }

        // Use this for initialization
        private void Awake()
        {
            // Look, movement, camera, effects and HUD start up only on the owner, while RPC setup,
            // base setup and the full body run on every copy.
            if (PhotonView.isMine)
            {
                PlayerMouseLook.OnAwake();
                PlayerMovement.OnAwake();
                playerCamera.OnAwake();
                PlayerEffects.OnAwake();
                playerHUD.OnAwake();
            }
            PlayerRPC.OnAwake();
            InitBase();
            fullBody.OnAwake();
        }

        private void Start()
        {
            if (PhotonView.isMine)
            {
                PlayerMouseLook.OnStart();
                PlayerMovement.OnStart();
            }
        }

        // Update is called once per frame
        private void Update()
        {
            // Remote copies get nothing here; their state comes from OnPhotonSerializeView.
            if (PhotonView.isMine && IsAliveInternal)
            {
                PlayerMouseLook.OnUpdate();
                PlayerMovement.OnUpdate();
                playerCamera.OnUpdate();
            }
        }

        private void FixedUpdate()
        {
            if (PhotonView.isMine && IsAliveInternal)
            {
                PlayerMovement.OnFixedUpdate();
            }
        }

        //networking calls
        private void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // Remote copies register with GameManager under the owner's Photon ID.
            if (!PhotonView.isMine)
            {
                GameManager.instance.AddOtherPlayerToList(PhotonView.owner.ID, this);
            }

            // The element is unboxed as a byte and then cast to Team; unboxing straight to another
            // integer type would throw InvalidCastException.
            Team = (Team)(byte)PhotonView.instantiationData[0];
            playerFlag.SetUserTeam(Team);

            // SetPlayer, SetPlayerProperties and InstantiateFullbodyWeapons all read
            // rpcPlayerData, so it must be decoded before they run.
            string rpcPlayerDataJson = PhotonView.owner.GetData();
            rpcPlayerData = JsonConvert.DeserializeObject<RPCPlayerData>(rpcPlayerDataJson);
            SetPlayer();
            SetPlayerProperties();
            InstantiateFullbodyWeapons();

            // If this copy is created for a player who is already dead, the owner's local-info
            // JSON reports it and the death animation plays at once.
            if (!PhotonView.isMine)
            {
                string localInfoJson = PhotonView.owner.GetLocalInfo();
                PlayerInfo localInfo = JsonConvert.DeserializeObject<PlayerInfo>(localInfoJson);

                if (!localInfo.isAlive)
                {
                    fullBody.PlayerFullbodyAnimation.Die();
                }
            }
        }

        /// <summary>
        /// Readers take values in the order writers send them, so these three calls must keep the
        /// same order on every client.
        /// </summary>
        private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            SerializeState(stream, info);
            fullBody.PlayerFullbodyAnimation.SerializeState(stream, info);
            playerFlag.SerializeState(stream, info);
        }

        public override void SerializeState(PhotonStream stream, PhotonMessageInfo info)
        {
            // Only the owner writes. Health, armor and alive are sent in that order, and the read
            // branch must pull them in the same order with matching casts, or the stream goes out
            // of step.
            if (stream.isWriting)
            {
                if (PhotonView.isMine)
                {
                    stream.SendNext(health); //write int
                    stream.SendNext(armorHealth); //write int
                    stream.SendNext(IsAliveInternal); //write bool
                }
            }
            else
            {
                health = (int)stream.ReceiveNext();
                armorHealth = (int)stream.ReceiveNext();
                IsAliveInternal = (bool)stream.ReceiveNext();
            }
        }

        //networking calls end

        private void SetPlayer()
        {
            // The stored jacket and mask ints are cast to CharacterAccessories for the two armour
            // slots.
            fullBody.StoreCharacter.CustomiseModal(ArmourType.Jacket, (CharacterAccessories)rpcPlayerData.JacketType);
            fullBody.StoreCharacter.CustomiseModal(ArmourType.Mask, (CharacterAccessories)rpcPlayerData.MaskType);
        }

        private void SetPlayerProperties()
        {
            // Also called from SendRespawn, so health, armor and grenades return to their starting
            // values on each respawn.
            Health = rpcPlayerData.Health;
            ArmorHealth = rpcPlayerData.ArmorHealth;

            GrenadeCount = rpcPlayerData.GrenadeCount;

            if (PhotonView.isMine)
            {
                // Only the owner's GameManager is told the grenade count.
                GameManager.instance.OnGrenadeThrow(grenadeCount);
            }

            UpdateHealthOnUI();
        }

        private void InstantiateFullbodyWeapons()
        {
            RPCWeapon[] rpcWeaponList = rpcPlayerData.RPCWeapon;
            // The order of rpcPlayerData.RPCWeapon sets the index of each full-body weapon.
            playerFullBodyWeaponArray = new PlayerFullBodyWeapon[rpcWeaponList.Length];

            for (int i = 0; i < playerFullBodyWeaponArray.Length; i++)
            {
                playerFullBodyWeaponArray[i] = new PlayerFullBodyWeapon();

                // The prefab is loaded by its Resources path. A missing path makes Resources.Load
                // return null, and Instantiate then throws.
                GameObject weaponObject = Instantiate(Resources.Load(rpcWeaponList[i].WeaponPath)) as GameObject;
                FullBodyWeapon weapon = weaponObject.GetComponent<FullBodyWeapon>();

                WeaponCategory weaponCategory = (WeaponCategory)rpcWeaponList[i].WeaponCategory;

                WeaponType weaponType = (WeaponType)rpcWeaponList[i].WeaponType;

                playerFullBodyWeaponArray[i].weapon = weapon;
                playerFullBodyWeaponArray[i].weaponCategory = weaponCategory;
                playerFullBodyWeaponArray[i].weaponType = weaponType;

                fullBody.SetWeaponParent(weapon.transform, weaponCategory, weaponType);

                // Only guns and pistols are cast to FullBodyGun to get a texture and their
                // optional scope, tactical device and silencer; other categories skip this.
                if (weaponCategory == WeaponCategory.Gun || weaponCategory == WeaponCategory.Pistol)
                {
                    FullBodyGun gun = (FullBodyGun)weapon;
                    gun.SetTexturePath = rpcWeaponList[i].WeaponTexturePath;

                    if (rpcWeaponList[i].IsScopeAvailable)
                    {
                        gun.SpawnAccessories(GunAccessoriesCategory.Scope, rpcWeaponList[i].ScopePath);
                    }
                    if (rpcWeaponList[i].IsTacticalAvailable)
                    {
                        gun.SpawnAccessories(GunAccessoriesCategory.TacDevice, rpcWeaponList[i].TacticalPath);
                    }
                    if (rpcWeaponList[i].IsSilencerAvailable)
                    {
                        gun.SpawnAccessories(GunAccessoriesCategory.Silencer, rpcWeaponList[i].SilencerPath);
                    }
                }
            }

            // The owner's stored hand index chooses the full-body weapon shown on this copy and
            // the animation weapon type.
            int currentHandIndex = PhotonView.owner.GetCurrentHandIndex();

            playerFullBodyWeaponArray[currentHandIndex].weapon.GameObject.SetActive(true);
            fullBodyWeapon = playerFullBodyWeaponArray[currentHandIndex];

            fullBody.PlayerFullbodyAnimation.SetWeaponType(fullBodyWeapon.weaponType);
            fullBody.AddRenderer();

            // The owner turns on its CharacterController and hides its own full body, leaving only
            // the first-person hands in view.
            if (PhotonView.isMine)
            {
                CharacterController.enabled = true;
                fullBody.GameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Builds one first-person hand per weapon in the player's current list, in list order,
        /// then shows index 0.
        /// </summary>
        public void InstantiateHands(Player.Data.PlayerData playerData)
        {
            playerHandsArray = new PlayerHand[playerData.CurrentWeaponList().Length];
            for (int i = 0; i < playerHandsArray.Length; i++)
            {
                playerHandsArray[i] = InitHand(handsParent, playerData.CurrentWeaponList()[i].HandPrefabPath());
                playerHandsArray[i].OnAwake();
            }

            EnableFirstWeapon();
            UpdateHealthOnUI();
        }

        /// <summary>
        /// Hides every hand, selects index 0, and passes it to the Photon player, camera and weapon
        /// UI; both first setup and respawn call this.
        /// </summary>
        private void EnableFirstWeapon()
        {
            for (int i = 0; i < playerHandsArray.Length; i++)
            {
                playerHandsArray[i].GameObject.SetActive(false);
            }
            activeHandIndex = 0;
            PhotonNetwork.player.SetCurrentHandIndex(activeHandIndex);
            playerHandsArray[activeHandIndex].GameObject.SetActive(true);
            m_CurrentHand = playerHandsArray[activeHandIndex];
            playerCamera.SetWeapon(m_CurrentHand);
            GameManager.instance.OnWeaponChange((int)m_CurrentHand.WeaponCategory);
        }


        /// <summary>
        /// Loads the hand prefab from Resources, parents it under the given transform and zeroes
        /// its local position.
        /// </summary>
        private PlayerHand InitHand(Transform parent, string handPath)
        {
            GameObject handObject = Instantiate(Resources.Load(handPath)) as GameObject;
            PlayerHand hand = handObject.GetComponent<PlayerHand>();
            hand.SetParent(parent);
            hand.Transform.localPosition = Vector3.zero;
            return hand;
        }



        #region Weapon Methods

        /// <summary>
        /// A change greater than 0 steps forward and any other value steps back, cycling over
        /// indices 0 to Length-2 of the full-body array, so the last entry is skipped. With Length
        /// 4, forward from 2 wraps to 0 and back from 0 goes to 2. m_CurrentHand is not replaced
        /// here; ChangeHand later swaps the visible hand using activeHandIndex.
        /// </summary>
        public void SwitchWeapon(int change)
        {
            // The switch animation and camera change start on the outgoing hand before the index
            // moves.
            m_CurrentHand.playerHandAnimation.ChangeWeapon();
            playerCamera.ChangeWeapon();

            lastActiveIndex = activeHandIndex;

            if (change > 0)
            {
                if (activeHandIndex >= playerFullBodyWeaponArray.Length - 2)
                {
                    activeHandIndex = 0;
                }
                else
                {
                    activeHandIndex++;
                }
            }
            else
            {
                if (activeHandIndex <= 0)
                {
                    activeHandIndex = playerFullBodyWeaponArray.Length - 2;
                }
                else
                {
                    activeHandIndex--;
                }
            }

            GameManager.instance.OnWeaponChange((int)playerHandsArray[activeHandIndex].WeaponCategory);
            // AllViaServer sends the weapon type to every client, the owner included, in server
            // order.
            PhotonView.RPC("ChangeWeapon", PhotonTargets.AllViaServer, (int)playerFullBodyWeaponArray[activeHandIndex].weaponType);
            PhotonNetwork.player.SetCurrentHandIndex(activeHandIndex);
        }

        /// <summary>
        /// Does nothing if the current hand already has this category or if the active index is the
        /// last hand. Choosing the grenade needs a count above 0 and uses one up first. The first
        /// hand with a matching category becomes active; if none matches, activeHandIndex stays the
        /// same.
        /// </summary>
        public void SwitchWeapon(WeaponCategory weaponCategory)
        {
            if (m_CurrentHand.WeaponCategory == weaponCategory || activeHandIndex == playerHandsArray.Length - 1)
            {
                return;
            }

            if (weaponCategory == WeaponCategory.Grenade)
            {
                if (grenadeCount > 0)
                {
                    grenadeCount--;
                    GameManager.instance.OnGrenadeThrow(grenadeCount);
                }
                else { return; }
            }

            lastActiveIndex = activeHandIndex;
            GameManager.instance.OnWeaponChange((int)weaponCategory);

            for (int i = 0; i < playerHandsArray.Length; i++)
            {
                if (playerHandsArray[i].WeaponCategory == weaponCategory)
                {
                    activeHandIndex = i;
                    m_CurrentHand.playerHandAnimation.ChangeWeapon();
                    playerCamera.ChangeWeapon();

                    PhotonView.RPC("ChangeWeapon", PhotonTargets.AllViaServer, (int)playerFullBodyWeaponArray[activeHandIndex].weaponType);
                    PhotonNetwork.player.SetCurrentHandIndex(activeHandIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// When leaving the grenade hand, the index goes back to lastActiveIndex and is broadcast
        /// again; otherwise the hand at activeHandIndex, set by SwitchWeapon, becomes the visible
        /// one. For example, with the knife at 2 and the grenade at 3, pulling the pin makes 3
        /// active, and the next call while the grenade is current goes back to 2.
        /// </summary>
        public void ChangeHand()
        {
            if (m_CurrentHand.WeaponCategory == WeaponCategory.Grenade)
            {
                activeHandIndex = lastActiveIndex;
                PhotonView.RPC("ChangeWeapon", PhotonTargets.AllViaServer, (int)playerFullBodyWeaponArray[activeHandIndex].weaponType);
                PhotonNetwork.player.SetCurrentHandIndex(activeHandIndex);
            }

            m_CurrentHand.GameObject.SetActive(false);
            m_CurrentHand = playerHandsArray[activeHandIndex];
            m_CurrentHand.GameObject.SetActive(true);
            playerCamera.SetWeapon(m_CurrentHand);
        }

        /// <summary>
        /// Hides the current full-body weapon and shows the last entry whose type equals
        /// currentWeaponType, falling back to index 0 when none matches.
        /// </summary>
        public void ChangeFullBodyWeapon()
        {
            fullBodyWeapon.weapon.GameObject.SetActive(false);
            int myCurrentHandIndex = 0;
            for (int i = 0; i < playerFullBodyWeaponArray.Length; i++)
            {
                if (playerFullBodyWeaponArray[i].weaponType == currentWeaponType)
                {
                    myCurrentHandIndex = i;
                }
            }
            fullBodyWeapon = playerFullBodyWeaponArray[myCurrentHandIndex];
            fullBodyWeapon.weapon.GameObject.SetActive(true);
            fullBodyWeapon.weaponType = playerFullBodyWeaponArray[myCurrentHandIndex].weaponType;
            fullBodyWeapon.weaponCategory = playerFullBodyWeaponArray[myCurrentHandIndex].weaponCategory;
        }
        #endregion

        #region Gameplay Calls
        public void ShowBloodEffectOnUI()
        {
            GameManager.instance.InvokeEvent(UIActionType.BLOOD_SPRITE);
            PlayerSound.Play(ActionType.Hit);
        }

        /// <summary>
        /// Damage is fallImpact times 5, cut to an int, so 12.3 gives 61. At zero or below, health
        /// is held at 0 and death runs. The blood effect and health UI update run either way.
        /// </summary>
        public void Suicide(float fallImpact)
        {
            int impactDamage = (int)(fallImpact * 5);
            Health -= impactDamage;

            if (Health <= 0)
            {
                Health = 0;
                //Player is dying
                OnPlayerDie();
                GameManager.instance.InvokeEvent(UIActionType.SPECTATE_VIEW);
                GameManager.instance.CalculateDie(true); //send true if you want to be slected as spectating player
                
                // Sent to all clients, the owner included, so every copy sets IsAlive to false.
                PhotonView.RPC("OnSuicideRPC", PhotonTargets.All);
            }

            ShowBloodEffectOnUI();
            UpdateHealthOnUI();
        }

        [PunRPC]
        private void OnSuicideRPC()
        {
            IsAlive = false;
            // Only remote copies play the full-body death animation, because the owner hides its
            // own full body.
            if (!PhotonView.isMine)
            {
                fullBody.PlayerFullbodyAnimation.Die();
            }
        }

        public void GrenadeThrowRPC(PoolType poolType, Vector3 spawnPos, Quaternion spawnRot, Vector3 hitPoint)
        {
            // The local Photon player ID is added so every client's projectile knows who threw it.
            PhotonView.RPC("OnGrenadeThrow", PhotonTargets.All, poolType, spawnPos, spawnRot, hitPoint, PhotonNetwork.player.ID);
        }

        [PunRPC]
        private void OnGrenadeThrow(PoolType poolType, Vector3 spawnPosition, Quaternion spawnRotation, Vector3 hitPoint, int playerIdWhoFired)
        {
            // The pooled object is fetched once per controller and kept, so later calls reuse it
            // even if poolType differs.
            if (projectileGrenade == null)
                projectileGrenade = GameManager.instance.GetPooledObject(poolType);

            GameObject grenade = projectileGrenade.Spawn(spawnPosition, spawnRotation);
            GrenadeProjectile grenadeProjectile = grenade.GetComponent<GrenadeProjectile>();
            grenadeProjectile.HitPoint = hitPoint;
            grenadeProjectile.PlayerIdWhoFired = playerIdWhoFired;

            //play audio
            if (PhotonView.isMine)
                grenadeProjectile.PlayThrowAudio();
        }

        /// <summary>
        /// Local-side death: the flag, sound, look, movement, HUD and camera react, and every hand
        /// is told and then hidden.
        /// </summary>
        public override void OnPlayerDie()
        {
            playerFlag.OnPlayerDie();
            PlayerSound.Play(ActionType.Die);
            PlayerMouseLook.OnPlayerDie();
            PlayerMovement.OnPlayerDie();
            playerHUD.OnPlayerDie();
            playerCamera.Die();

            for (int i = 0; i < playerHandsArray.Length; i++)
            {
                playerHandsArray[i].OnPlayerDie();
                playerHandsArray[i].GameObject.SetActive(false);
            }
        }

        #endregion

        #region Gameplay Calls Overrride

        /// <summary>
        /// Runs on the owner. It moves the player to the spawn point, resets stats, resets look,
        /// movement and hands, shows the first weapon, and broadcasts the respawn. IsAlive is set
        /// last, so Update resumes only after that.
        /// </summary>
        public void SendRespawn(SpawnPoint spawnPoint)
        {
            PlayerController.Transform.position = spawnPoint.Transform.position;
            PlayerController.Transform.rotation = Quaternion.identity;

            SetPlayerProperties();

            PlayerMovement.OnRespawn();
            PlayerMouseLook.OnRespawn();

            for (int i = 0; i < playerHandsArray.Length; i++)
            {
                playerHandsArray[i].OnRespawn();
            }
            EnableFirstWeapon();
            playerHUD.OnRespawn();

            PhotonView.RPC("OnRespawnRPC", PhotonTargets.AllViaServer);
            IsAlive = true;
        }

        [PunRPC]
        void OnRespawnRPC()
        {
            // Remote copies show the object again and select full-body weapon 0, which matches the
            // index-0 hand chosen by EnableFirstWeapon.
            if (!PhotonView.isMine)
            {
                GameObject.SetActive(true);
                // Invoke finds the method by its name string, so renaming EnableFullBodyRenderer
                // stops the renderer from returning without any error.
                Invoke("EnableFullBodyRenderer", 2f);
                playerFullBodyWeaponArray[0].weapon.GameObject.SetActive(true);
                fullBodyWeapon = playerFullBodyWeaponArray[0];
                fullBody.PlayerFullbodyAnimation.SetWeaponType(fullBodyWeapon.weaponType);
                playerFlag.OnRespawn();
            }
        }

        void EnableFullBodyRenderer()
        {
            fullBody.ToggleRenderer(true);
        }

        /// <summary>
        /// Owner-side death from a hit. It records the killer and the local player's ID for the
        /// spectate view, updates GameManager's death handling and the other team's score, then
        /// sends the hit details to every client.
        /// </summary>
        public void OnPlayerDie(float damage, string hitTag, Vector3 hitPoint, WeaponCategory weaponCategory, string weaponId, int playerIdWhoFired)
        {
            OnPlayerDie();

            WhoKilled whoKilled  = new WhoKilled();
            whoKilled.weaponId = weaponId;
            whoKilled.playerId = playerIdWhoFired;
            whoKilled.playerIdWhoGotKilled = PhotonNetwork.player.ID;
            whoKilled.hitTag = hitTag;
            GameManager.instance.InvokeEvent(UIActionType.SPECTATE_VIEW, whoKilled);
            GameManager.instance.CalculateDie();
            GameManager.instance.IncreaseEnemyScore(Team);
            //do rpc
            PhotonView.RPC("OnPlayerDieRPC", PhotonTargets.AllViaServer, damage, hitTag, hitPoint, weaponCategory, weaponId, playerIdWhoFired);
        }

        [PunRPC]
        void OnPlayerDieRPC(float damage, string hitTag, Vector3 hitPoint, WeaponCategory weaponCategory, string weaponId, int playerIdWhoFired)
        {
            // Every client marks this player dead. Among remote copies, only the client whose
            // Photon ID equals the shooter's ID calls CalculateScore, so the kill is scored once,
            // by the killer.
            IsAlive = false;
            if (!PhotonView.isMine)
            {
                fullBody.PlayerFullbodyAnimation.Die();

                WhoKilled whoKilled = new WhoKilled();
                whoKilled.weaponId = weaponId;
                whoKilled.playerId = playerIdWhoFired;
                whoKilled.playerIdWhoGotKilled = PhotonView.owner.ID;
                whoKilled.hitTag = hitTag;
                GameManager.instance.ShowWhoIsDiedInUI(whoKilled);
                if(PhotonNetwork.player.ID.Equals(playerIdWhoFired))
                {
                    GameManager.instance.CalculateScore(damage, hitTag, hitPoint, weaponCategory, weaponId);
                }
              
                playerFlag.OnPlayerDie();
            }
        }

        public void RespawnMasterClient()
        {
            PhotonView.RPC("OnRespawnMasterClient", PhotonTargets.AllViaServer);
        }

        [PunRPC]
        void OnRespawnMasterClient()
        {
            // On the owner this runs the local death and opens the master-client respawn UI; other
            // clients only show the death animation and flag reaction.
            IsAlive = false;

            if (PhotonView.isMine)
            {
                OnPlayerDie();
                GameManager.instance.InvokeEvent(UIActionType.RESPAWN_MASTER_CLIENT);
            }
            else
            {
                fullBody.PlayerFullbodyAnimation.Die();
                playerFlag.OnPlayerDie();
            }
        }

        public void OnGameOver()
        {
            // Sent to every client, the local one included.
            PhotonView.RPC("OnGameOverRPC", PhotonTargets.All);
        }

        public void DisablePlayer()
        {
            // Hides the full body, the player object and every full-body weapon, then sets the
            // local position to y = -2000.
            fullBody.ToggleRenderer(false);
            GameObject.SetActive(false);

            for (int i = 0; i < playerFullBodyWeaponArray.Length; i++)
            {
                playerFullBodyWeaponArray[i].weapon.GameObject.SetActive(false);
            }

            Transform.localPosition = new Vector3(0, -2000f, 0);
        }

        #endregion

        //gameplay ui
        public void UpdateHealthOnUI()
        {
            // Refreshes both HUD texts from the current values; call it after any change to health
            // or armor.
            playerHUD.UpdateHealthText();
            playerHUD.UpdateArmorHealthText();
        }

        #region Player Action Overrides

        public override void OnStartFireReaction()
        {
            m_CurrentHand.OnStartFire();
        }

        public override void OnStopFireReaction()
        {
            m_CurrentHand.OnStopFire();
        }

        public override void OnStartReloadReaction()
        {
            m_CurrentHand.OnReload();
        }

        public override void OnStartZoomReaction()
        {
            m_CurrentHand.OnZoom();
        }

        public override void OnGrenadePinOutReaction()
        {
            // Pulling the grenade pin goes through SwitchWeapon, which uses up one grenade and
            // does nothing when none are left.
            SwitchWeapon(WeaponCategory.Grenade);
        }
        public override void OnGrenadeThrowReaction()
        {
        }

        /// <summary>
        /// Updates only the hand and camera; the crouch reactions below also notify GameManager and
        /// the full body.
        /// </summary>
        public void ToggleCrouch(bool isCrouch)
        {
            m_CurrentHand.OnCrouch(isCrouch);
            playerCamera.Crouch(isCrouch);
        }

        public override void OnStartCrouchReaction()
        {
            ToggleCrouch(true);
            GameManager.instance.OnCrouch(true);
            fullBody.EnableCrouch();
        }
        public override void OnStopCrouchReaction()
        {
            ToggleCrouch(false);
            GameManager.instance.OnCrouch(false);
            fullBody.DisableCrouch();
        }

        public override void OnStartPrimaryWeaponChangeReaction()
        {
            SwitchWeapon(WeaponCategory.Gun);
        }
        public override void OnStopPrimaryWeaponChangeReaction()
        {

        }

        public override void OnStartSecondaryWeaponChangeReaction()
        {
            SwitchWeapon(WeaponCategory.Pistol);
        }
        public override void OnStopSecondaryWeaponChangeReaction()
        {

        }

        public override void OnStartKnifeChangeReaction()
        {
            SwitchWeapon(WeaponCategory.Knife);
        }
        public override void OnStopKnifeChangeReaction()
        {
        }

        public override void OnStartNextWeaponAction()
        {
            SwitchWeapon(1);
        }

        public override void OnStopNextWeaponAction()
        {
        }

        public override void OnStartPreviousWeaponAction()
        {
            // Any value of 0 or below steps backward in SwitchWeapon(int).
            SwitchWeapon(0);
        }

        public override void OnStopPreviousWeaponAction()
        {
        }

        #endregion

        #region Getter/Setter
        public Vector3 Position
        {
            get
            {
                return Transform.position;
            }
        }

        public Vector3 Forward
        {
            get
            {
                return Transform.forward;
            }
        }

        public Vector3 Right
        {
            get
            {
                return Transform.right;
            }
        }

        public bool IsAlive
        {
            set
            {
                IsAliveInternal = value;
            }
            get
            {
                return IsAliveInternal;
            }
        }

        /// <summary>
        /// Returns false for null and true for any controller on the same team, this one included.
        /// </summary>
        public bool IsFriend(PlayerController friend)
        {
            if (friend == null)
            {
                return false;
            }
            else if (Team == friend.Team)

                return true;

            else
                return false;
        }

        public bool IsOwner
        {
            get
            {
                return PhotonView.isMine;
            }
        }

        /// <summary>
        /// The setter does not clamp the value; Suicide holds it at 0 itself.
        /// </summary>
        public int Health
        {
            get { return health; }
            set { health = value; }
        }

        public int ArmorHealth
        {
            get { return armorHealth; }
            set { armorHealth = value; }
        }

        public int GrenadeCount
        {
            get { return grenadeCount; }
            set { grenadeCount = value; }
        }

        /// <summary>
        /// These getters read rpcPlayerData, which is null before OnPhotonInstantiate has run.
        /// </summary>
        public float LegDamageResistancePercentage
        {
            get
            {
                return rpcPlayerData.LegDamageResistancePercentage;
            }
        }
        public float HandDamageResistancePercentage
        {
            get
            {
                return rpcPlayerData.HandDamageResistancePercentage;
            }
        }
        public float TorsoDamageResistancePercentage
        {
            get
            {
                return rpcPlayerData.TorsoDamageResistancePercentage;
            }
        }
        public float HeadDamageResistancePercentage
        {
            get
            {
                return rpcPlayerData.HeadDamageResistancePercentage;
            }
        }
        public float GrenadeDamageResistancePercentage
        {
            get
            {
                return rpcPlayerData.GrenadeDamageResistancePercentage;
            }
        }
        public float KnifeDamageResistancePercentage
        {
            get
            {
                return rpcPlayerData.KnifeDamageResistancePercentage;
            }
        }

        public PlayerFullBodyWeapon FullBodyWeapon
        {
            get
            {
                return fullBodyWeapon;
            }
        }

        public CameraShake CameraShake
        {
            get
            {
                return cameraShake;
            }
        }

        #endregion

    }
}
