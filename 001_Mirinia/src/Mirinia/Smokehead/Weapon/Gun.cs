/*
 * Implements a hitscan gun on top of WeaponBase. Init finds the camera parent. SetWeaponProperties
 * then reads the scriptable data to set the shot interval, spread, camera FOV and attachments, and
 * SetAmmoCount fills the magazine. Each frame, OnUpdate advances the fire timer, fires while the
 * trigger is held, eases recoil back and recovers accuracy, and OnLateUpdate eases the hand and
 * FOV toward the zoom target. A shot spends ammo, casts a spread ray with distance-scaled damage
 * and sends effects to all clients by Photon RPC. Static events tell the UI about scope and zoom
 * changes.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.UI;

namespace Mirinia.Smokehead.Weapon
{
    [RequireComponent(typeof(AudioSource))]
    public class Gun : WeaponBase
    {
        #region PRIVATE_FIELDS

        [SerializeField]
        private Store.Scriptable.Weapon.GunScriptableData gunScriptableData;
        private Camera playerHandCamera;
        public Transform handTransform;
        public LayerMask weaponLayer;

        /// <summary>
        /// Trigger-held flag, set by StartFire and cleared by StopFire and OnDisable; while it is
        /// true and no switch is under way, OnUpdate calls Fire every frame.
        /// </summary>
        private bool gunFired;
        /// <summary>
        /// Shot gate: closed during a reload, after a Single-mode shot until the next StartFire,
        /// and while a zoom toggle settles.
        /// </summary>
        private bool canFire;
        [SerializeField]
        private bool canRecoilCamera;

        // Accuracy Fields
        private float currentAccuracy;
        /// <summary>
        /// Largest spread factor, (100 - Accuracy) / 1000; Accuracy 80 gives 0.02, and it is 0
        /// while zoomed.
        /// </summary>
        private float accuracyVary;


        [SerializeField]
        private GameObject muzzleFlash;
        [SerializeField]
        private Transform bulletShellTransform;
        /// <summary>
        /// Pooled shell object fetched once in SetWeaponProperties; SpawnBulletShell calls Spawn on
        /// it for each shot.
        /// </summary>
        private GameObject bulletShell;
        [SerializeField]
        private Transform bulletSpawn;
        [SerializeField]
        private bool infinteAmmo;
        /// <summary>
        /// Reserve rounds outside the magazine; currentAmmo is the count loaded.
        /// </summary>
        private int ammoLeft;
        private int currentAmmo;

        // Scope -> Acog/RedDot
        [SerializeField]
        private Transform scopeSpawn;
        // Render Texture Scope -> DotF
        private GameObject zoomRenderTextureGameObj;

        // Zoom Transform
        [SerializeField]
        private Transform zoomInTransform;
        [SerializeField]
        private Transform zoomOutTransform;

        // Camera FOV
        private float cameraOriginalFOV;
        /// <summary>
        /// FOV that UpdateZoom eases the hand camera toward: ZoomFOV while zoomed, otherwise
        /// cameraOriginalFOV.
        /// </summary>
        private float currentCameraFOV;

        // Tactical Device -> LaserPointer
        [SerializeField]
        private Transform tacticalDeviceSpawn;

        [SerializeField]
        private Transform silencerSpawn;

        [SerializeField]
        private AudioClip dryFireClip;
        [SerializeField]
        private AudioClip reloadClip;
        // Zoom In AudioClip
        [SerializeField]
        private AudioClip zoomInClip;
        // Zoom Out AudioClip
        [SerializeField]
        private AudioClip zoomOutClip;
        [SerializeField]
        private AudioClip silencerClip;

        [SerializeField]
        protected Material gunMaterial;

        #endregion

        #region PUBLIC_METHODS

        /// <summary>
        /// Order matters: SetWeaponProperties searches rayTransform's children for the camera, so
        /// SetRayTransform must run first.
        /// </summary>
        public override void Init()
        {
            SetRayTransform();
            SetWeaponProperties();
            SetAmmoCount();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            gunFired = false;
            isWeaponSwitching = false;
        }

        #endregion

        #region PROTECTED_METHODS

        protected override void SetWeaponProperties()
        {
            // Loads the current skin texture from Resources and assigns it to gunMaterial.
            Texture2D texture = Resources.Load<Texture2D>(gunScriptableData.CurrentTexture().FullBodyPath());
            gunMaterial.mainTexture = texture;
            audioSource = GetComponent<AudioSource>();
            // Apply Current Weapon Variable
            var rof = gunScriptableData.RateOfFire / 5.0f;
            if (rof < 20)
            {
                actualROF = 1 / rof;
            }
            else
            {
                actualROF = 0.05f;
            }

            accuracyVary = (100f - gunScriptableData.Accuracy) / 1000;

            // Automatic guns start fireTime at 0, so the first shot waits one interval; other
            // modes start at actualROF, so the first shot can go off at once.
            if (gunScriptableData.GunFireType == GunFireType.Automatic)
            {
                fireTime = 0f;
            }
            else
            {
                fireTime = actualROF;
            }

            // Get Camera
            foreach (Transform child in rayTransform)
            {
                if (child.tag.Equals("MainCamera"))
                {
                    playerHandCamera = child.GetComponent<Camera>();
                }
            }

            // Sets base camera field of view
            cameraOriginalFOV = playerHandCamera.fieldOfView;
            currentCameraFOV = cameraOriginalFOV;

            // Scope
            if (gunScriptableData.CurrentScope() != null)
            {
                // The DeadRingerSnakeEyes scope gets no hand model here.
                if (gunScriptableData.CurrentScope().GunAccessories != GunAccessories.DeadRingerSnakeEyes)
                {
                    // Remove Previously Spawned Scope
                    if (scopeSpawn.childCount > 0)
                    {
                        foreach (Transform child in scopeSpawn)
                        {
                            child.gameObject.SetActive(false);
                        }
                    }

                    // Spawn Current Scope
                    GameObject scopeClone = Instantiate(Resources.Load(gunScriptableData.CurrentScope().HandPrefabPath())) as GameObject;
                    scopeClone.transform.parent = scopeSpawn;
                    scopeClone.transform.localPosition = Vector3.zero;
                    scopeClone.transform.localRotation = Quaternion.identity;

                    // RenderTexture scopes keep their RenderTextureZoom child for
                    // WaitAndEnableFire to toggle; Scope types instead send their sprite path
                    // through SetScopeSprite.
                    if (gunScriptableData.CurrentScope().ScopeType == ScopeType.RenderTexture)
                    {
                        zoomRenderTextureGameObj = scopeClone.transform.FindChild("RenderTextureZoom").gameObject;
                    }
                    else if (gunScriptableData.CurrentScope().ScopeType == ScopeType.Scope)
                    {
                        SetScopeSprite.Invoke(gunScriptableData.CurrentScope().SpritePath());
                    }
                }
            }

            if (gunScriptableData.CurrentTacticalDevice() != null)
            {
                // Spawn Current Tactical Device
                GameObject tacticalClone = Instantiate(Resources.Load(gunScriptableData.CurrentTacticalDevice().HandPrefabPath())) as GameObject;
                tacticalClone.transform.parent = tacticalDeviceSpawn;
                tacticalClone.transform.localPosition = Vector3.zero;
                tacticalClone.transform.localRotation = Quaternion.identity;
            }

            if (gunScriptableData.CurrentSilencer() != null)
            {
                // Spawn Silencer
                GameObject silencerClone = Instantiate(Resources.Load(gunScriptableData.CurrentSilencer().HandPrefabPath())) as GameObject;
                silencerClone.transform.parent = silencerSpawn;
                silencerClone.transform.localPosition = Vector3.zero;
                silencerClone.transform.localRotation = Quaternion.identity;

                // With a silencer, the fire sound becomes silencerClip, which WeaponBase.Action
                // then plays on each shot.
                fireClip = silencerClip;
            }

            // Get Bullet Shell
            if (gunScriptableData.CurrentBullet() != null)
            {
                bulletShell = GameManager.instance.GetPooledObject(gunScriptableData.CurrentBullet().PoolType);
            }

        }

        /// <summary>
        /// The reserve is the total capacity minus one magazine: AmmoCapacity 120 with
        /// MagazineCapacity 30 gives 30 loaded and 90 left.
        /// </summary>
        protected override void SetAmmoCount()
        {
            ammoLeft = gunScriptableData.AmmoCapacity - gunScriptableData.MagazineCapacity;
            currentAmmo = gunScriptableData.MagazineCapacity;
        }

        public override void OnUpdate()
        {
            // The timer runs every frame, firing or not, so after a pause longer than actualROF
            // the next shot is ready at once.
            fireTime += Time.deltaTime;

            if (gunFired && !isWeaponSwitching)
            {
                Fire();
            }

            Recoil();

            // currentAccuracy eases back toward Accuracy at AccuracyRecoverRate per second; it
            // starts at 0, so right after spawn GetCurrentAccuracy reports the full Accuracy as
            // spread, and the value shrinks as accuracy recovers.
            currentAccuracy = Mathf.Lerp(currentAccuracy, gunScriptableData.Accuracy, gunScriptableData.AccuracyRecoverRate * Time.deltaTime);
        }

        public override void OnLateUpdate()
        {
            UpdateZoom();
        }

        public override void Fire()
        {
            // Single-mode guns clear isFiring on every call; it is set again only when a shot
            // actually goes off.
            if (gunScriptableData.GunFireType == GunFireType.Single)
            {
                isFiring = false;
            }

            // A shot needs the interval to have passed, the gate open and no reload under way;
            // fireTime resets whenever these hold, even if the magazine turns out to be empty.
            if ((fireTime >= actualROF) && canFire && !isReloading)
            {
                fireTime = 0f;
                // Raycast, Bullet and any unlisted type take the hitscan path; Projectile does
                // nothing here.
                switch (gunScriptableData.CurrentBullet().BulletType)
                {
                    case BulletType.Raycast:
                    case BulletType.Bullet:
                    default:
                        // No Ammo Left -> Reload
                        if (currentAmmo <= 0)
                        {
                            // An empty magazine turns the shot into Reload, which reloads, or
                            // dry-fires if the reserve is empty too.
                            Reload();
                        }
                        else
                        {
                            isFiring = true;
                            if (gunScriptableData.GunFireType == GunFireType.Single)
                            {
                                // In Single mode, the next shot needs a fresh StartFire to reopen
                                // the gate.
                                canFire = false;
                            }

                            currentAmmo--;

                            RaycastWeapon();
                            ShowMuzzleEffect();
                            CalculateRecoil();
                            Action(ActionType.Fire);
                            // AWP shots eject no shell.
                            if (gunScriptableData.WeaponType != WeaponType.AWP)
                            {
                                SpawnBulletShell();
                            }
                        }
                        break;
                    case BulletType.Projectile:
                        break;
                }
            }
        }

        public override void RaycastWeapon()
        {
            // Spread: a random point inside the unit sphere, scaled by a random factor in
            // [-accuracyVary, accuracyVary], is added to the forward vector; at 0.02 the ray tilts
            // by at most about 0.02 radians, and when zoomed (0) it goes straight.
            Vector3 direction = rayTransform.forward;

            // Calucate Shake
            Vector3 shakeVec = UnityEngine.Random.insideUnitSphere * Random.Range(-accuracyVary, accuracyVary);
            direction += shakeVec;

            // Accuracy Drop Per Shot
            currentAccuracy -= gunScriptableData.AccuracyDropPerShot;
            if (currentAccuracy <= 0)
            {
                currentAccuracy = 0;
            }

            ShowBulletRay();
            ApplyDamage(direction);
        }

        /// <summary>
        /// The local flash shows only without a silencer, and while zoomed only if a scope is
        /// fitted whose type is not Scope; the RPC goes to all clients in every case.
        /// </summary>
        protected override void ShowMuzzleEffect()
        {
            if (gunScriptableData.CurrentSilencer() == null)
            {
                if (!isZooming || (gunScriptableData.CurrentScope() != null && gunScriptableData.CurrentScope().ScopeType != ScopeType.Scope))
                {
                    if (muzzleFlash != null)
                        muzzleFlash.SetActive(true);
                }
            }

            PhotonView.RPC("ShowMuzzleEffect", PhotonTargets.All);
        }

        private void SpawnBulletShell()
        {
            // Uses the same zoom and scope condition as the muzzle flash, so no shell is seen
            // while looking through a Scope-type sight.
            if (!isZooming || (gunScriptableData.CurrentScope() != null && gunScriptableData.CurrentScope().ScopeType != ScopeType.Scope))
            {
                if (bulletShell != null)
                {
                    bulletShell.Spawn(bulletShellTransform.position, bulletShellTransform.rotation);
                }
            }
        }

        protected override void ShowBulletRay()
        {

        }

        protected override void Recoil()
        {
            if (canRecoilCamera == false)
                return;
            // Eases the camera parent back to its rest rotation at RecoilSmoothTime per second;
            // CalculateRecoil sets the kick that this undoes.
            rayTransform.localRotation = Quaternion.Lerp(rayTransform.localRotation,Quaternion.identity, Time.deltaTime * gunScriptableData.RecoilSmoothTime);
        }

        protected override void UpdateZoom()
        {
            // Return if hand transform is null
            if (handTransform == null)
                return;

            // Zoom
            if (isZooming)
            {
                // Each frame the hand and FOV move a ZoomSpeed × frame-time share of the remaining
                // distance, so they close in quickly at first and then slow down.
                handTransform.position = Vector3.Lerp(handTransform.position, zoomInTransform.position, gunScriptableData.ZoomSpeed * Time.deltaTime);
            }
            else
            {
                handTransform.position = Vector3.Lerp(handTransform.position, zoomOutTransform.position, gunScriptableData.ZoomSpeed * Time.deltaTime);
            }

            // Zoom FOV
            playerHandCamera.fieldOfView = Mathf.Lerp(playerHandCamera.fieldOfView, currentCameraFOV, gunScriptableData.ZoomSpeed * Time.deltaTime);
        }

        public override void RefillAmmo()
        {
            // Find Ammo Needed, capped at magazine capacity
            int refillAmmoCount = gunScriptableData.MagazineCapacity - currentAmmo;
            refillAmmoCount = refillAmmoCount > gunScriptableData.MagazineCapacity ? gunScriptableData.MagazineCapacity : refillAmmoCount;

            // With infinteAmmo set, both counts are reset to full instead of being drawn from the
            // reserve.
            if (infinteAmmo)
            {
                ammoLeft = gunScriptableData.AmmoCapacity - gunScriptableData.MagazineCapacity;
                currentAmmo = gunScriptableData.MagazineCapacity;
            }
            else
            {
                if (ammoLeft >= refillAmmoCount)
                {
                    ammoLeft = ammoLeft - refillAmmoCount;
                    currentAmmo = currentAmmo + refillAmmoCount;
                }
                else
                {
                    currentAmmo = currentAmmo + ammoLeft;
                    ammoLeft = 0;
                }
            }
        }

        protected override void ApplyDamage(Vector3 direction)
        {
            Ray ray = new Ray(rayTransform.position, direction);
            RaycastHit hit;
            // Only colliders in raycastLayer within Range count; PlayerEffects gets the hit, the
            // weapon id and the distance-scaled damage.
            if (Physics.Raycast(ray, out hit, gunScriptableData.Range, raycastLayer))
            {
                PlayerEffects.OnHitByWeapon(hit, gunScriptableData.ItemID, GetDamage(hit.distance));
            }
        }

        protected override float GetDamage(float hitDistance)
        {
            if (hitDistance > gunScriptableData.Range)
                return 0f;

            if (hitDistance < gunScriptableData.MinRange)
                return gunScriptableData.Damage;

            // Units of distance per point of damage lost: full Damage at MinRange falls to MinDamage
            // at Range. Damage equal to MinDamage gives an infinite step, so no fall-off.
            float mult = (float)(gunScriptableData.Range - gunScriptableData.MinRange) / (gunScriptableData.Damage - gunScriptableData.MinDamage);
            // Example: Range 100, MinRange 20, Damage 50, MinDamage 10 gives mult 2, so a hit at
            // 40 deals 50-(40-20)/2 = 40.
            return gunScriptableData.Damage - ((hitDistance - gunScriptableData.MinRange) / mult);
        }

        protected override void CalculateRecoil()
        {
            if (canRecoilCamera == false)
                return;
            // Find XAxis and Yaxis rotation
            float xAxis = Random.Range(-gunScriptableData.CameraShake, gunScriptableData.CameraShake);
            float yAxis = Random.Range(gunScriptableData.CameraShake / 3, gunScriptableData.CameraShake / 2);

            rayTransform.localRotation = Quaternion.Euler(xAxis, yAxis, 0.0f);
        }

        #endregion

        #region UTILS_METHODS

        public override void SwitchWeapon()
        {
            // Leaving zoom through Zoom() restores FOV, spread and the zoom UI before the base
            // class clears the flags; this happens only while the gun is active.
            if (isZooming)
                Zoom();

            base.SwitchWeapon();
        }

        /// <summary>
        /// Ends a reload begun by Reload and reopens the gate, so a held trigger can fire again
        /// without a new StartFire.
        /// </summary>
        public override void ReloadCompleted()
        {
            canFire = true;
            isReloading = false;
        }

        public override void StartFire()
        {            
            // Opening the gate here means pressing the trigger again also re-enables fire after a
            // Single shot or a zoom toggle.
            gunFired = true;
            canFire = true;
        }

        public override void StopFire()
        {
            gunFired = false;
            canFire = false;
            isFiring = false;
        }

        public override void Reload()
        {
            // Reacts only when the gun is active, the magazine is not full and no reload is
            // running; ammo counts change only in RefillAmmo, not here.
            if (isActive && currentAmmo < gunScriptableData.MagazineCapacity && !isReloading)
            {
                if (ammoLeft > 0)
                {
                    // When zoomed, OnZoom listeners are told before the reload starts; this method
                    // itself does not change isZooming.
                    if (isZooming)
                        if (OnZoom != null)
                            OnZoom.Invoke();
                    fireTime = 0;
                    isFiring = false;
                    canFire = false;
                    isReloading = true;
                    Action(ActionType.Reload);
                }
                else
                {
                    // No reserve left: closes the gate and plays the dry-fire sound without
                    // setting isReloading.
                    isFiring = false;
                    canFire = false;
                    Action(ActionType.DryFire);
                }
            }
        }

        public override void Zoom()
        {
            // Ignored while the gun is inactive or its GameObject is hidden in the hierarchy,
            // since an inactive object cannot start the coroutine below.
            if (isActive && GameObject.activeInHierarchy)
            {
                isZooming = !isZooming;

                if (isZooming)
                {
                    // Zooming in swaps in ZoomFOV and removes spread; zooming out restores the
                    // original FOV and the spread derived from Accuracy.
                    currentCameraFOV = gunScriptableData.ZoomFOV;
                    accuracyVary = 0f;
                    Action(ActionType.ZoomIn);
                }
                else
                {
                    currentCameraFOV = cameraOriginalFOV;
                    accuracyVary = (100f - gunScriptableData.Accuracy) / 1000;
                    Action(ActionType.ZoomOut);
                }
                StartCoroutine(WaitAndEnableFire());
            }
        }

        /// <summary>
        /// Blocks firing while the zoom UI changes. With no UpdateZoomUI listener it ends at once,
        /// and canFire stays closed until the next StartFire or ReloadCompleted.
        /// </summary>
        private IEnumerator WaitAndEnableFire()
        {
            canFire = false;

            if (UpdateZoomUI != null)
            {
                ScopeType scopeType = ScopeType.Normal;
                if (gunScriptableData.CurrentScope() != null)
                {
                    scopeType = gunScriptableData.CurrentScope().ScopeType;
                }

                // Hide Render Texture and Show Scope Sprite
                switch (scopeType)
                {
                    case ScopeType.Normal:
                        break;
                    case ScopeType.Scope:
                        // EnableRenderer receives !isZooming: false when zooming in and true when
                        // zooming out.
                        if (EnableRenderer != null)
                            EnableRenderer.Invoke(!isZooming);
                        break;
                    case ScopeType.RenderTexture:
                        if (zoomRenderTextureGameObj != null)
                        {
                            zoomRenderTextureGameObj.SetActive(isZooming);
                        }
                        break;
                }

                UpdateZoomUI.Invoke(scopeType, isZooming);

                // Wait For Zoom Speed To Hide Scope
                yield return new WaitForSeconds(1f / gunScriptableData.ZoomSpeed);
                canFire = true;
            }
        }

        /// <summary>
        /// The base Action runs first, so Fire plays fireClip and sends OnFire from there; here,
        /// DryFire and Reload add local sounds plus RPCs to all clients, while zoom sounds stay
        /// local.
        /// </summary>
        protected override void Action(ActionType actionType)
        {
            base.Action(actionType);
            switch (actionType)
            {
                case ActionType.DryFire:
                    audioSource.PlayOneShot(dryFireClip);
                    PhotonView.RPC("PlayDryFireClip", PhotonTargets.All);
                    break;
                case ActionType.Reload:
                    audioSource.PlayOneShot(reloadClip);
                    PhotonView.RPC("Reload", PhotonTargets.All);
                    break;
                case ActionType.ZoomIn:
                    audioSource.PlayOneShot(zoomInClip);
                    break;
                case ActionType.ZoomOut:
                    audioSource.PlayOneShot(zoomOutClip);
                    break;
            }
        }

        #endregion

        #region ABSTRACT_METHODS 
        #region PLAYER_METHODS 
        public override void OnPlayerDie()
        {
            base.OnPlayerDie();
            if (isZooming)
                Zoom();

        }

        /// <summary>
        /// Respawning resets the magazine and reserve to their starting counts.
        /// </summary>
        public override void OnRespawn()
        {
            base.OnRespawn();
            SetAmmoCount();
        }
        #endregion
        #region GETTERS
        public override int GetAmmoLeft()
        {
            return ammoLeft;
        }

        public override int GetCurrentAmmo()
        {
            return currentAmmo;
        }

        public override float GetInitialiAccuracy()
        {
            return gunScriptableData.Accuracy;
        }

        /// <summary>
        /// Accuracy lost so far: 0 when fully recovered, up to Accuracy after many quick shots.
        /// </summary>
        public override float GetCurrentAccuracy()
        {
            return gunScriptableData.Accuracy - currentAccuracy;
        }

        public override string GetWeaponId()
        {
            return gunScriptableData.ItemID;
        }

        public override WeaponCategory GetWeaponCategory()
        {
            return gunScriptableData.WeaponCategory;
        }

        public override Store.WeaponType GetWeaponType()
        {
            return gunScriptableData.WeaponType;
        }
        #endregion
        #endregion

        #region EVENTS

        /// <summary>
        /// Static events shared by every Gun: a scope sprite path, the scope type and zoom state, a
        /// zoomed-reload signal, and a renderer visibility flag.
        /// </summary>
        public static event System.Action<string> SetScopeSprite;
        public static event System.Action<ScopeType,bool> UpdateZoomUI;
        public static event System.Action OnZoom;
        public static event System.Action<bool> EnableRenderer; 
        #endregion
    }
}
