/*
 * Store data for one gun: serialized base stats, the live stats that accessories shift, and the
 * equipped accessory in each slot. Each slot keeps an ID plus a cached reference that is lazily
 * loaded through DataManager.instance. SetData rebuilds the live stats by resetting them to the
 * base values and then adding each equipped accessory's deltas. AddAccessories and
 * RemoveCurrentAccessories adjust the totals step by step, subtracting the old accessory's deltas
 * before adding the new one's. The file also holds the accessory subclasses and their path
 * builders.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{

    [Serializable]
    public class GunScriptableData : BaseWeaponScriptableData
    {

        //GunPath For SoreScriptable
        private const string HAND_GUN_PATH = "GunPrefabs/";
        private const string FULLBODY_GUN_PATH = "Gun_FullBody/";

        [SerializeField]
        private GunCategory category;
        public GunCategory GunCategory { get => category; set => category = value; }

        [SerializeField]
        private GunType gunType;
        public GunType GunType { get => gunType; set => gunType = value; }

        [SerializeField]
        private GunFireType gunFireType;
        public GunFireType GunFireType { get => gunFireType; set => gunFireType = value; }


        /// <summary>
        /// ObscuredInt from the Anti-Cheat Toolkit keeps the live accuracy obscured in memory. It
        /// converts implicitly to and from int, which is how the Accuracy property, SetBaseValue
        /// and ChangeData all use it.
        /// </summary>
        [SerializeField] private ObscuredInt accuracy;
        /// <summary>
        /// SetBaseValue copies baseAccuracy into accuracy; the other base fields play the same role
        /// for recoil, rate of fire, magazine capacity, mobility and range.
        /// </summary>
        [SerializeField] private int baseAccuracy;
        [SerializeField] private int maxAccuracy;
        [SerializeField] private float accuracyDropPerShot;
        [SerializeField] private float accuracyRecoverRate;
        [SerializeField] private float zoomSpeed;
        [SerializeField] private float zoomFOV;
        [SerializeField] private float recoil;
        [SerializeField] private float baseRecoil;
        [SerializeField] private float maxRecoil;
        [SerializeField] private float cameraShake;
        [SerializeField] private float recoilSmoothTime;
        [SerializeField] private float rateOfFire;
        [SerializeField] private float baseRateOfFire;
        [SerializeField] private float maxRateOfFire;
        /// <summary>
        /// ammoCapacity has no base copy and is changed by neither SetBaseValue nor ChangeData.
        /// </summary>
        [SerializeField] private int ammoCapacity;
        [SerializeField] private int magazineCapacity;
        [SerializeField] private int baseMagazineCapacity;
        [SerializeField] private int maxMagazineCapacity;
        /// <summary>
        /// mobility, recoil and rateOfFire are floats but accessory deltas are ints, so ChangeData
        /// can only move them in whole steps.
        /// </summary>
        [SerializeField] private float mobility;
        [SerializeField] private float baseMobility;
        [SerializeField] private float maxMobility;
        [SerializeField] private int minDamage;
        [SerializeField] private int minRange;
        [SerializeField] private int baseRange;
        [SerializeField] private int range;
        [SerializeField] private int maxRange;

        /// <summary>
        /// Reads and writes the obscured field through its implicit int conversions.
        /// </summary>
        public int Accuracy
        {
            get => accuracy;
            set => accuracy = value;
        }
        public int BaseAccuracy
        {
            get => baseAccuracy;
            set => baseAccuracy = value;
        }
        public int MaxAccuracy
        {
            get => maxAccuracy;
            set => maxAccuracy = value;
        }
        public float AccuracyDropPerShot
        {
            get => accuracyDropPerShot;
            set => accuracyDropPerShot = value;
        }
        public float AccuracyRecoverRate
        {
            get => accuracyRecoverRate;
            set => accuracyRecoverRate = value;
        }
        public float ZoomSpeed
        {
            get => zoomSpeed;
            set => zoomSpeed = value;
        }
        public float ZoomFOV
        {
            get => zoomFOV;
            set => zoomFOV = value;
        }
        public float Recoil
        {
            get => recoil;
            set => recoil = value;
        }
        public float BaseRecoil
        {
            get => baseRecoil;
            set => baseRecoil = value;
        }
        public float MaxRecoil
        {
            get => maxRecoil;
            set => maxRecoil = value;
        }
        public float CameraShake
        {
            get => cameraShake;
            set => cameraShake = value;
        }
        public float RecoilSmoothTime
        {
            get => recoilSmoothTime;
            set => recoilSmoothTime = value;
        }
        public float RateOfFire
        {
            get => rateOfFire;
            set => rateOfFire = value;
        }
        public float BaseRateOfFire
        {
            get => baseRateOfFire;
            set => baseRateOfFire = value;
        }
        public float MaxRateOfFire
        {
            get => maxRateOfFire;
            set => maxRateOfFire = value;
        }
        public int AmmoCapacity
        {
            get => ammoCapacity;
            set => ammoCapacity = value;
        }
        public int MagazineCapacity
        {
            get => magazineCapacity;
            set => magazineCapacity = value;
        }
        public int BaseMagazineCapacity
        {
            get => baseMagazineCapacity;
            set => baseMagazineCapacity = value;
        }
        public int MaxMagazineCapacity
        {
            get => maxMagazineCapacity;
            set => maxMagazineCapacity = value;
        }
        public float Mobility
        {
            get => mobility;
            set => mobility = value;
        }
        public float BaseMobility
        {
            get => baseMobility;
            set => baseMobility = value;
        }
        public float MaxMobility
        {
            get => maxMobility;
            set => maxMobility = value;
        }
        public int MinDamage
        {
            get => minDamage;
            set => minDamage = value;
        }
        public int MinRange
        {
            get => minRange;
            set => minRange = value;
        }
        public int Range
        {
            get => range;
            set => range = value;
        }
        public int BaseRange
        {
            get => baseRange;
            set => baseRange = value;
        }
        public int MaxRange
        {
            get => maxRange;
            set => maxRange = value;
        }

        #region Bullet
        //Save Bullet
        [SerializeField]
        private BulletData currentBullet;
        /// <summary>
        /// Returns the cached bullet, loading it from DataManager by currentBulletID when the
        /// reference is null, for example on first use or after the slot was cleared. The lookup
        /// itself changes neither the stats nor IsInUse.
        /// </summary>
        public BulletData CurrentBullet()
        {
            if (currentBullet == null)
            {
                currentBullet = DataManager.instance.GetBulletData(currentBulletID);
            }
            return currentBullet;
        }

        [SerializeField]
        private string currentBulletID;
        public string CurrentBulletID
        {
            get
            {
                return currentBulletID;
            }
            // Assigning an ID reloads the cached bullet and flags it. It leaves the gun's stats
            // and the previously equipped bullet's flags untouched; SetData or AddAccessories is
            // what applies the deltas.
            set
            {
                currentBulletID = value;
                currentBullet = DataManager.instance.GetBulletData(currentBulletID);
                if (currentBullet != null)
                {
                    // IsPurchased is forced true here, so equipping by ID also marks the item as
                    // owned.
                    currentBullet.IsInUse = true;
                    currentBullet.IsPurchased = true;
                }
            }
        }

        /// <summary>
        /// IDs of bullets offered for this gun; this class only stores and exposes them.
        /// </summary>
        [SerializeField]
        private string[] bulletsListID;
        public string[] BulletsList
        {
            get
            {
                return bulletsListID;
            }
            set
            {
                bulletsListID = value;
            }
        }
        #endregion

        #region Silencer
        //Save Silencer
        [SerializeField]
        private SilencerData currentSilencer;
        /// <summary>
        /// Same lazy load as CurrentBullet, keyed by the silencer ID read through its property.
        /// </summary>
        public SilencerData CurrentSilencer()
        {
            if (currentSilencer == null)
            {
                currentSilencer = DataManager.instance.GetSilencerData(CurrentSilencerID);
            }
            return currentSilencer;
        }

       [SerializeField]
        private string currentSilencerID;
        public string CurrentSilencerID
        {
            get
            {
                return currentSilencerID;
            }
            set
            {
                // Same behaviour as CurrentBulletID, applied to the silencer slot.
                currentSilencerID = value;
                currentSilencer = DataManager.instance.GetSilencerData(CurrentSilencerID);
                if (currentSilencer != null)
                {
                    currentSilencer.IsInUse = true;
                    currentSilencer.IsPurchased = true;
                }
            }
        }

        [SerializeField]
        private string[] silencerListID;
        public string[] TypeOfSilencerAvilable
        {
            get
            {
                return silencerListID;
            }
            set
            {
                silencerListID = value;
            }
        }



        #endregion

        #region Scope
        //Save Scope
        [SerializeField]
        private ScopeData currentScope;
        /// <summary>
        /// Same lazy load for the scope slot.
        /// </summary>
        public ScopeData CurrentScope()
        {
            if (currentScope == null)
            {
                currentScope = DataManager.instance.GetScopeData(currentScopeID);
            }
            return currentScope;
        }

        [SerializeField]
        private string currentScopeID;
        public string CurrentScopeID
        {
            get
            {
                return currentScopeID;
            }
            set
            {
                // Same behaviour as CurrentBulletID, applied to the scope slot.
                currentScopeID = value;
                currentScope = DataManager.instance.GetScopeData(currentScopeID);
                if (currentScope != null)
                {
                    currentScope.IsInUse = true;
                    currentScope.IsPurchased = true;
                }
            }
        }

        [SerializeField]
        private string[] scopeListID;
        public string[] TypeOfScopeAvilable
        {
            get
            {
                return scopeListID;
            }
            set
            {
                scopeListID = value;
            }
        }


        #endregion

        #region TacticalDevice
        [SerializeField]
        private TacticalDevice currentTacticalDevice;
        /// <summary>
        /// Same lazy load for the tactical device slot, using DataManager's tactical lookup.
        /// </summary>
        public TacticalDevice CurrentTacticalDevice()
        {
            if (currentTacticalDevice == null)
            {
                currentTacticalDevice = DataManager.instance.GetTacticleData(currentTacticalDeviceID);
            }
            return currentTacticalDevice;
        }

        [SerializeField]
        private string currentTacticalDeviceID;
        public string CurrentTacticalDeviceID
        {
            get
            {
                return currentTacticalDeviceID;
            }
            set
            {
                currentTacticalDeviceID = value;
                currentTacticalDevice = DataManager.instance.GetTacticleData(currentTacticalDeviceID);
                if (currentTacticalDevice != null)
                {
                    currentTacticalDevice.IsInUse = true;
                    currentTacticalDevice.IsPurchased = true;
                }
            }
        }

        [SerializeField]
        private string[] tacticalDeviceList;
        public string[] TypeOfTacticalDeviceAvilable
        {
            get
            {
                return tacticalDeviceList;
            }
            set
            {
                tacticalDeviceList = value;
            }
        }

        #endregion

        //Gun states
        private int headShots = 0;
        /// <summary>
        /// The per-gun counters below are private and lack SerializeField, so Unity does not
        /// persist them; each starts at zero in memory.
        /// </summary>
        public int HeadShots
        {
            get
            {
                return headShots;
            }
            set
            {
                headShots = value;
            }
        }

        private int longShots = 0;
        public int LongShots
        {
            get
            {
                return longShots;
            }
            set
            {
                longShots = value;
            }
        }

        private int noOfTimeSelectedByPlayer = 0;
        public int NoOfTimeSelectedByPlayer
        {
            get
            {
                return noOfTimeSelectedByPlayer;
            }
            set
            {
                noOfTimeSelectedByPlayer = value;
            }
        }

        private int shotFired = 0;
        public int ShotFired
        {
            get
            {
                return shotFired;
            }
            set
            {
                shotFired = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing in this class computes it from ShotFired or the kill counters.
        /// </summary>
        private int accuracyPercentage = 0;
        public int AccuracyPercentage
        {
            get
            {
                return accuracyPercentage;
            }
            set
            {
                accuracyPercentage = value;
            }
        }


        private int doubleKill = 0;
        public int DoubleKill
        {
            get
            {
                return doubleKill;
            }
            set
            {
                doubleKill = value;
            }
        }

        private int tripleKill = 0;
        public int TripleKill
        {
            get
            {
                return tripleKill;
            }
            set
            {
                tripleKill = value;
            }
        }

        private int quadKill = 0;
        public int QuadKill
        {
            get
            {
                return quadKill;
            }
            set
            {
                quadKill = value;
            }
        }



        /// <summary>
        /// For example, itemName Rifle01 gives Prefabs/UIPrefabs/UIGuns/Rifle01.
        /// </summary>
        public override string StoreObjPath()
        {
            return "Prefabs/UIPrefabs/UIGuns/" + itemName;
        }

        /// <summary>
        /// For example, Rifle01 gives Prefabs/PlayerHandsPrefab/GunPrefabs/Rifle01.
        /// </summary>
        public override string HandPrefabPath()
        {
            return "Prefabs/PlayerHandsPrefab/" + HAND_GUN_PATH + itemName;
        }

        /// <summary>
        /// For example, Rifle01 gives Prefabs/FullBodyWeaponPrefabs/Gun_FullBody/Rifle01.
        /// </summary>
        public override string FullBodyPath()
        {
            return "Prefabs/FullBodyWeaponPrefabs/" + FULLBODY_GUN_PATH + itemName;
        }

        /// <summary>
        /// Resets every stat that accessories can shift to its base value. It must run before
        /// accessories are added again, or their deltas stack on the old totals.
        /// </summary>
        public void SetBaseValue()
        {
            damage = baseDamage;
            accuracy = baseAccuracy;
            recoil = baseRecoil;
            rateOfFire = baseRateOfFire;
            magazineCapacity = baseMagazineCapacity;
            mobility = baseMobility;
            range = baseRange;
        }

        //Set base data and add coustomization data
        public void SetData()
        {
            // The reset makes repeated calls give the same result: base damage 30 with a +5 bullet
            // yields 35 on every call, not 35, then 40, then 45.
            SetBaseValue();

            // Each Current accessor may load its accessory from DataManager by ID, and
            // AddAccessoriesToGun marks every accessory it receives as in use.
            AddAccessoriesToGun(CurrentSilencer());
            AddAccessoriesToGun(CurrentScope());
            AddAccessoriesToGun(CurrentBullet());
            // A null texture is skipped by AddAccessoriesToGun.
            AddAccessoriesToGun(CurrentTexture());
            AddAccessoriesToGun(CurrentTacticalDevice());
        }
        /// <summary>
        /// Swaps an accessory into its slot step by step. The slot's current accessory, loaded by
        /// ID if needed, is unmarked and its deltas are subtracted; the slot ID and reference are
        /// then replaced and the new deltas added. Example: damage 35 with a +5 bullet, equipping a
        /// +8 bullet goes to 30 and then to 38.
        /// </summary>
        public void AddAccessories(Accessories accessorie)
        {
            if (accessorie == null)
                return;
            switch (accessorie.GunAccessoriesCategory)
            {
                case GunAccessoriesCategory.Bullet:
                    RemoveAccessories(CurrentBullet());
                    currentBulletID = accessorie.ItemID;
                    // The cast needs the object to actually be a BulletData, and it runs after the
                    // old bullet's deltas have already been subtracted.
                    currentBullet = (BulletData)accessorie;
                    break;
                case GunAccessoriesCategory.Scope:
                    RemoveAccessories(CurrentScope());
                    currentScopeID = accessorie.ItemID;
                    currentScope = (ScopeData)accessorie;
                    break;
                case GunAccessoriesCategory.Silencer:
                    RemoveAccessories(CurrentSilencer());
                    currentSilencerID = accessorie.ItemID;
                    currentSilencer = (SilencerData)accessorie;
                    break;

                case GunAccessoriesCategory.Texture:
                    RemoveAccessories(CurrentTexture());
                    currentTextureID = accessorie.ItemID;
                    currentTexture = (WeaponeTexture)accessorie;
                    break;

                case GunAccessoriesCategory.TacDevice:
                    RemoveAccessories(CurrentTacticalDevice());
                    currentTacticalDeviceID = accessorie.ItemID;
                    currentTacticalDevice = (TacticalDevice)accessorie;
                    break;
            }

            // This runs for every category, so a category outside these five still adds its deltas
            // without being recorded in any slot.
            ChangeData(accessorie.Damage, accessorie.Accuracy, accessorie.Recoil, accessorie.RateOfFire, accessorie.MagazineCapacity, accessorie.Mobility, accessorie.Range);
        }

          

        /// <summary>
        /// Adds an accessory's deltas and marks it in use without touching slot IDs or references;
        /// SetData relies on this to layer the equipped accessories over the base stats.
        /// </summary>
        public void AddAccessoriesToGun(Accessories accessorie)
        {
            if (accessorie == null)
                return;
            
            accessorie.IsInUse = true;
            ChangeData(accessorie.Damage, accessorie.Accuracy, accessorie.Recoil, accessorie.RateOfFire, accessorie.MagazineCapacity, accessorie.Mobility, accessorie.Range);


        }

        //Remove Accessories
        public void RemoveAccessories(Accessories accessorie)
        {
            // Inverse of AddAccessoriesToGun: it negates every delta, so adding and then removing
            // the same accessory returns each stat to its earlier value. Slot fields are left
            // alone.
            if (accessorie == null)
                return;

            accessorie.IsInUse = false;
            ChangeData(-accessorie.Damage, -accessorie.Accuracy, -accessorie.Recoil, -accessorie.RateOfFire, -accessorie.MagazineCapacity, -accessorie.Mobility, -accessorie.Range);
        }

        /// <summary>
        /// Unequips by category: it clears that slot's ID and cached reference, then subtracts the
        /// deltas of the argument itself. The caller must therefore pass the accessory whose deltas
        /// are currently applied.
        /// </summary>
        public void RemoveCurrentAccessories(Accessories accessorie)
        {
            if (accessorie == null)
                return;
            switch (accessorie.GunAccessoriesCategory)
            {
                case GunAccessoriesCategory.Bullet:
                    // The ID becomes empty rather than null, so a later CurrentBullet call still
                    // runs a DataManager lookup with that empty ID.
                    currentBulletID = String.Empty;
                    currentBullet = null;
                    break;
                case GunAccessoriesCategory.Scope:
                    currentScopeID = String.Empty;
                    currentScope = null;
                    break;
                case GunAccessoriesCategory.Silencer:
                    currentSilencerID = String.Empty;
                    currentSilencer =null;
                    break;
                case GunAccessoriesCategory.Texture:
                    currentTextureID = String.Empty;
                    currentTexture = null;
                    break;
                case GunAccessoriesCategory.TacDevice:
                    currentTacticalDeviceID = String.Empty;
                    currentTacticalDevice = null;
                    break;
            }

            RemoveAccessories(accessorie);
        }

        /// <summary>
        /// The single place where live stats move: each argument is added to its stat, so callers
        /// pass positive deltas to apply an accessory and negated ones to remove it. Accuracy goes
        /// through ObscuredInt's conversions.
        /// </summary>
        private void ChangeData(int damageVar, int accuracyVar, int recoilVar, int rateOfFireVar, int magazineCapacityVar, int mobilityVar, int rangeVar)
        {
            damage += damageVar;
            accuracy += accuracyVar;
            recoil += recoilVar;
            rateOfFire += rateOfFireVar;
            magazineCapacity += magazineCapacityVar;
            mobility += mobilityVar;
            range += rangeVar;
        }
    }
    /// <summary>
    /// Accessory that carries a texture and its texture type, keeping the base path methods.
    /// </summary>
    public class GunTexture : Accessories
    {

        [SerializeField]
        private GunTextureType textureType;
        public GunTextureType GunTextureType { get => textureType; set => textureType = value;}

        [SerializeField]
        private Texture texture;
        public Texture Texture { get => texture; set => texture = value; }

    }

    public class Laser : Accessories
    {
       
    }

    /// <summary>
    /// Scope accessory whose prefabs live in scope folders; for example, itemName Red gives the
    /// hand path Prefabs/PlayerHandsPrefab/TacticalPrefabs/Scope_Hands/Red.
    /// </summary>
    [Serializable]
    public class ScopeData : Accessories
    {
        private const string SCOPE_HAND_PATH = "TacticalPrefabs/Scope_Hands/";
        private const string SCOPE_FULLBODY_PATH = "Tactical_FullBody/Scope_FullBody/";
        private const string SCOPE_SPRITE_PATH = "Sprites/Weapon/Accessories/Scope/";

        [SerializeField]
        private ScopeType scopeType;
        public ScopeType ScopeType { get => scopeType; set => scopeType = value; }

        public override string HandPrefabPath()
        {
            return "Prefabs/PlayerHandsPrefab/" + SCOPE_HAND_PATH + itemName;
        }

        public override string FullBodyPath()
        {
            return "Prefabs/FullBodyWeaponPrefabs/" + SCOPE_FULLBODY_PATH + itemName;
        }

        /// <summary>
        /// Unlike the prefab paths this has no Prefabs root: Red gives
        /// Sprites/Weapon/Accessories/Scope/Red.
        /// </summary>
        public string SpritePath()
        {
            return SCOPE_SPRITE_PATH + itemName;
        }
    }

    /// <summary>
    /// Silencer accessory that follows the same path pattern under the silencer folders.
    /// </summary>
    public class SilencerData : Accessories
    {
        private const string SILENCER_HAND_PATH = "TacticalPrefabs/Silencer_Hands/";
        private const string SILENCER_FULLBODY_PATH = "Tactical_FullBody/Silencer_FullBody/";

        [SerializeField]
        private SilencerType silencerType;
        public SilencerType SilencerType { get => silencerType; set => silencerType = value; }

        public override string HandPrefabPath()
        {
            return "Prefabs/PlayerHandsPrefab/" + SILENCER_HAND_PATH + itemName;
        }

        public override string FullBodyPath()
        {
            return "Prefabs/FullBodyWeaponPrefabs/" + SILENCER_FULLBODY_PATH + itemName;
        }
    }

    /// <summary>
    /// Tactical device accessory whose hand and full-body prefabs live in the LaserDot folders.
    /// </summary>
    public class TacticalDevice : Accessories
    {
        private const string TACTICAL_HAND_PATH = "TacticalPrefabs/LaserDot_Hands/";
        private const string TACTICAL_FULLBODY_PATH = "Tactical_FullBody/LaserDot_FullBody/";

        public override string HandPrefabPath()
        {
            return "Prefabs/PlayerHandsPrefab/" + TACTICAL_HAND_PATH + itemName;
        }

        public override string FullBodyPath()
        {
            return "Prefabs/FullBodyWeaponPrefabs/" + TACTICAL_FULLBODY_PATH + itemName;
        }
    }



    /// <summary>
    /// Texture accessory. Its FullBodyPath points at a texture rather than a prefab, with
    /// texturePath as an extra folder: Camo and Green give
    /// Textures/WeaponsTexture/GunsTexture/Camo/Green. HandPrefabPath keeps the base version.
    /// </summary>
    public class WeaponeTexture : Accessories
    {
        [SerializeField] private string texturePath;

        public override string FullBodyPath()
        {
            return "Textures/WeaponsTexture/GunsTexture/" + texturePath + "/" + itemName;
        }
    }
}
