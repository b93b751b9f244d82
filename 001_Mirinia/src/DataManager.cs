/*
 * Keeps a single persistent DataManager that holds the game's catalogue assets (guns, grenades,
 * knives, characters, armour, gun accessories and market lists) and the player's profile, data,
 * missions and version counters. Data moves three ways. Save methods write each asset to
 * PlayerPrefs through PlayerPrefSerialization. Load methods read those entries back. Public Set
 * methods take server or loaded copies and copy their fields into the existing assets, so every
 * object already holding one of those references sees the new values. Get methods find items by
 * ItemID with linear searches, and Start saves player data before asking serverDataManager to
 * fetch from the server.
 */
using UnityEngine;
using System.Collections;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Stats;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.UI.Market;
using System.Collections.Generic;
using Newtonsoft.Json;
using Mirinia.Smokehead.Localization;

/// <summary>
/// None of the catalogue arrays or assets are created here. They must already be assigned, because
/// the methods below dereference them without null checks.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Updated in place by SetVersionData and ResetVersionData, and saved under the versionID key.
    /// </summary>
    public VersionScriptableData versionData;
    /// <summary>
    /// The only field that gets a new object rather than field-by-field copies, in
    /// SetServerAdSettings.
    /// </summary>
    public ServerAdsSettings serverAdSettings;
    /// <summary>
    /// Each catalogue array is matched by ItemID in the Save, Load, Set and Get methods. Its order
    /// only decides which item a search finds first when IDs repeat.
    /// </summary>
    public GunScriptableData[] gunList;
    public GrenadeScriptableData[] grenadeList;
    public KnifeScriptableData[] knifeList;
    /// <summary>
    /// Saved under its own saveTag. Its PreviousRank and CurrentRank drive
    /// ListOfUnlockItemInBetween.
    /// </summary>
    public PlayerProfile playerProfile;
    /// <summary>
    /// Saved under its own id: once in Start, and on each later SavePlayerDataScriptableDataToLocal
    /// call.
    /// </summary>
    public PlayerData playerData;
    public CharacterScriptableData[] characterList;
    public JacketScriptableData[] jacketList;
    public MaskScriptableData[] maskList;
    public SilencerData[] silencerList;
    public ScopeData[] scopeList;
    public TacticalDevice[] tacDeviceList;
    public BulletData[] bulletList;
    public WeaponeTexture[] weaponTextureList;
    /// <summary>
    /// Set by the first Awake or by the lazy lookup in instance. Unity's null check treats a
    /// destroyed object as null, which sends the getter searching again.
    /// </summary>
    private static DataManager _instance;
    /// <summary>
    /// Stays the same asset. The SetAchivement overloads replace only its inner array.
    /// </summary>
    public AchivementsListScriptable achivementList;
    public PlayerMissionData playerMissionData;
    public ObjectManager objectManager;
    private StoreItemsManager storeManager;
    public ServerDataManager serverDataManager;

    /// <summary>
    /// The three market lists stay the same assets. SetGoldData, SetCashData and SetEnergyData swap
    /// only the arrays inside them.
    /// </summary>
    public EnergyItemList energyMarketItemDataList;
    public MarketItemsDataList goldMarketItemDataList;
    public MarketItemsDataList cashMarketItemDataList;
    public AchivementsListScriptable aa;

    /// <summary>
    /// The first DataManager to wake claims the static slot, and any later one destroys its own
    /// GameObject. Scenes that each contain a DataManager therefore still leave only one alive.
    /// </summary>
    void Awake()
    {
        if (!_instance)
            _instance = this;
        else
            Destroy(gameObject);

        // Keeps the surviving object loaded across scene changes, so its references and state
        // outlive the scene that created it.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Finds a DataManager in the loaded scenes when this is read before any Awake has run, for
    /// example from another object's Awake. Returns null when there is none.
    /// </summary>
    public static DataManager instance
    {
        get
        {
            if (_instance == null)
                _instance = GameObject.FindObjectOfType<DataManager>();
            return _instance;
        }
    }

    /// <summary>
    /// Runs after the Awake calls of the objects loaded with the scene, so the singleton slot is
    /// settled before the local save and the server request.
    /// </summary>
    void Start()
    {
        // Writes the current playerData to PlayerPrefs under playerData.id before the server fetch
        // is started, so a local entry exists under that key from the first frame on.
        SavePlayerDataScriptableDataToLocal();
        serverDataManager.GetDataFromServer();
    }

    public CurrentEnergyDataFromServer localEnergy;

    /// <summary>
    /// Parses the JSON string into a new ServerAdsSettings and replaces the field rather than
    /// copying into the old object. Malformed JSON makes JsonConvert throw, and the JSON literal
    /// null leaves the field null.
    /// </summary>
    public void SetServerAdSettings(string ad)
    {
        serverAdSettings = JsonConvert.DeserializeObject<ServerAdsSettings>(ad);
    }

    /// <summary>
    /// Collects the store items unlocked by moving from PreviousRank to CurrentRank. An item
    /// qualifies when its ItemLevelToUnlock lies in the half-open range (PreviousRank,
    /// CurrentRank]. With PreviousRank 3 and CurrentRank 5, items at levels 4 and 5 are returned
    /// and level 3 is not. Equal ranks, or a current rank below the previous one, give an empty
    /// list.
    /// </summary>
    public List<StoreScriptableData> ListOfUnlockItemInBetween()
    {
        int lastRank, currentRank;
        lastRank = playerProfile.PreviousRank;
        currentRank = playerProfile.CurrentRank;

        // Results keep catalogue order: characters, guns, grenades, jackets, masks, silencers,
        // scopes, textures, bullets, then tactical devices. knifeList is not scanned.
        List<StoreScriptableData> list = new List<StoreScriptableData>();

        // The StoreScriptableData loop variable upcasts each element, so the same level test
        // applies to every catalogue type.
        foreach (StoreScriptableData item in characterList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in gunList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in grenadeList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in jacketList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in maskList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in silencerList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in scopeList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in weaponTextureList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in bulletList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }

        foreach (StoreScriptableData item in tacDeviceList)
        {
            if (item.ItemLevelToUnlock > lastRank && item.ItemLevelToUnlock <= currentRank)
            {
                list.Add(item);
            }
        }
        // A new list is built on each call, so callers can change it without touching the
        // catalogues.
        return list;
    }

    /// <summary>
    /// Coroutine that uploads a data string for the player. The player id, sent in the form field
    /// named email, and the data both pass through UnityUtility.EncryptData first. It only advances
    /// when started with StartCoroutine.
    /// </summary>
    IEnumerator PostData(string data)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));
        form.AddField("data", UnityUtility.EncryptData(data));
        WWW www = new WWW("http://game-server.example/api/v1/player/data/set", form);
        yield return www;

        if (www.error == null)
        {
        }
    }

    #region Save ScriptableData Into Local

    /// <summary>
    /// Writes playerMissionData under the "PlayerMissionData" key, the same key
    /// SavePlayerMissionDataToLocal uses. Whichever runs last decides what
    /// the load methods read back.
    /// </summary>
    public void SaveMissionScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save("PlayerMissionData", playerMissionData);
    }

    /// <summary>
    /// Each catalogue Save method writes every item under its own ItemID, so all lists share one
    /// PlayerPrefs key space. A gun and a scope with the same ItemID would write the same key, and
    /// the list saved last wins. The matching Load method reads these same keys.
    /// </summary>
    public void SaveScopeScriptableDataToLocal()
    {
        for (int i = 0; i < scopeList.Length; i++)
        {
            PlayerPrefSerialization.Save(scopeList[i].ItemID, scopeList[i]);
        }
    }

    public void SaveSilencerScriptableDataToLocal()
    {
        for (int i = 0; i < silencerList.Length; i++)
        {
            PlayerPrefSerialization.Save(silencerList[i].ItemID, silencerList[i]);
        }
    }

    public void SaveBulletScriptableDataToLocal()
    {
        for (int i = 0; i < bulletList.Length; i++)
        {
            PlayerPrefSerialization.Save(bulletList[i].ItemID, bulletList[i]);
        }
    }

    public void SaveTacticaldeviceScriptableDataToLocal()
    {
        for (int i = 0; i < tacDeviceList.Length; i++)
        {
            PlayerPrefSerialization.Save(tacDeviceList[i].ItemID, tacDeviceList[i]);
        }
    }

    public void SaveWeaponTextureScriptableDataToLocal()
    {
        for (int i = 0; i < weaponTextureList.Length; i++)
        {
            PlayerPrefSerialization.Save(weaponTextureList[i].ItemID, weaponTextureList[i]);
        }
    }

    /// <summary>
    /// Saves every gun in gunList. LoadGunScriptableDataFromLocal reads them back key by key.
    /// </summary>
    public void SaveGunScriptableDataToLocal()
    {
        for (int i = 0; i < gunList.Length; i++)
        {
            PlayerPrefSerialization.Save(gunList[i].ItemID, gunList[i]);
        }
    }

    public void SaveGrenadeScriptableDataToLocal()
    {
        for (int i = 0; i < grenadeList.Length; i++)
        {
            PlayerPrefSerialization.Save(grenadeList[i].ItemID, grenadeList[i]);
        }
    }

    public void SaveKnifeScriptableDataToLocal()
    {
        for (int i = 0; i < knifeList.Length; i++)
        {
            PlayerPrefSerialization.Save(knifeList[i].ItemID, knifeList[i]);
        }
    }

    public void SaveMaskScriptableDataToLocal()
    {
        for (int i = 0; i < maskList.Length; i++)
        {
            PlayerPrefSerialization.Save(maskList[i].ItemID, maskList[i]);
        }
    }

    public void SaveJacketScriptableDataToLocal()
    {
        for (int i = 0; i < jacketList.Length; i++)
        {
            PlayerPrefSerialization.Save(jacketList[i].ItemID, jacketList[i]);
        }
    }

    public void SaveCharacterScriptableDataToLocal()
    {
        for (int i = 0; i < characterList.Length; i++)
        {
            PlayerPrefSerialization.Save(characterList[i].ItemID, characterList[i]);
        }
    }

    /// <summary>
    /// The key is the profile's own saveTag. It must be set before saving and stay unchanged until
    /// LoadPlayerProfileScriptableDataFromLocal reads it back.
    /// </summary>
    public void SavePlayerProfileScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save(playerProfile.saveTag, playerProfile);
    }

    /// <summary>
    /// Keyed by playerData.id, the same key Start writes and LoadPlayerDataScriptableDataFromLocal
    /// reads.
    /// </summary>
    public void SavePlayerDataScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save(playerData.id, playerData);
    }

    void SavePlayerMissionDataToLocal()
    {
        PlayerPrefSerialization.Save("PlayerMissionData", playerMissionData);
    }

    /// <summary>
    /// The fixed keys here and in the next four methods must match the strings the Load region
    /// reads: AchivementsListScriptable, goldItems, cashItems, energyItems and versionID.
    /// </summary>
    public void SaveAchivementListScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save("AchivementsListScriptable", achivementList);
    }

    public void SaveGoldListScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save("goldItems", goldMarketItemDataList);
    }

    public void SaveCashListScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save("cashItems", cashMarketItemDataList);
    }

    public void SaveEnergyListScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save("energyItems", energyMarketItemDataList);
    }

    public void SaveVersionScriptableDataToLocal()
    {
        PlayerPrefSerialization.Save("versionID", versionData);
    }

    #endregion

    #region Load ScriptableData From Local

    /// <summary>
    /// Copies only playerMissions out of the stored object into the existing playerMissionData
    /// asset. Its other fields and its identity are untouched.
    /// </summary>
    public void LoadMissionScriptableDataFromLocal()
    {
        PlayerMissionData temp = PlayerPrefSerialization.Load<PlayerMissionData>("PlayerMissionData");
        playerMissionData.playerMissions = temp.playerMissions;
    }

    /// <summary>
    /// Reads each scope's entry by its ItemID and merges it through the single-item setter. That
    /// setter overwrites store and accessory fields and resets IsInUse and IsPurchased to false, so
    /// loading never restores those two flags.
    /// </summary>
    public void LoadScopeScriptableDataFromLocal()
    {
        for (int i = 0; i < scopeList.Length; i++)
        {
            ScopeData saved = PlayerPrefSerialization.Load<ScopeData>(scopeList[i].ItemID);
            // An item with no saved entry (new to this catalogue) keeps its own values.
            if (saved != null)
            {
                SetScopeScriptableData(scopeList[i], saved);
            }
        }
    }

    public void LoadSilencerScriptableDataFromLocal()
    {
        for (int i = 0; i < silencerList.Length; i++)
        {
            SilencerData saved = PlayerPrefSerialization.Load<SilencerData>(silencerList[i].ItemID);
            if (saved != null)
            {
                SetSilencerScriptableData(silencerList[i], saved);
            }
        }
    }

    public void LoadBulletDataScriptableDataFromLocal()
    {
        for (int i = 0; i < bulletList.Length; i++)
        {
            BulletData saved = PlayerPrefSerialization.Load<BulletData>(bulletList[i].ItemID);
            if (saved != null)
            {
                SetBulletScriptableData(bulletList[i], saved);
            }
        }
    }

    public void LoadTacticalDeviceScriptableDataFromLocal()
    {
        for (int i = 0; i < tacDeviceList.Length; i++)
        {
            TacticalDevice saved = PlayerPrefSerialization.Load<TacticalDevice>(tacDeviceList[i].ItemID);
            if (saved != null)
            {
                SetTacticalDeviceScriptableData(tacDeviceList[i], saved);
            }
        }
    }

    public void LoadWeaponeTextureDataScriptableDataFromLocal()
    {
        for (int i = 0; i < weaponTextureList.Length; i++)
        {
            WeaponeTexture saved = PlayerPrefSerialization.Load<WeaponeTexture>(weaponTextureList[i].ItemID);
            if (saved != null)
            {
                SetWeaponeTextureScriptableData(weaponTextureList[i], saved);
            }
        }
    }

    /// <summary>
    /// Restoring a gun also runs its SetData through SetGunScriptableData, after all fields are
    /// copied.
    /// </summary>
    public void LoadGunScriptableDataFromLocal()
    {
        for (int i = 0; i <gunList.Length; i++)
        {
            GunScriptableData saved = PlayerPrefSerialization.Load<GunScriptableData>(gunList[i].ItemID);
            if (saved != null)
            {
                SetGunScriptableData(gunList[i], saved);
            }
        }
    }

    public void LoadGrenadeScriptableDataFromLocal()
    {
        for (int i = 0; i < grenadeList.Length; i++)
        {
            GrenadeScriptableData saved = PlayerPrefSerialization.Load<GrenadeScriptableData>(grenadeList[i].ItemID);
            if (saved != null)
            {
                SetGrenadeScriptableData(grenadeList[i], saved);
            }
        }
    }

    /// <summary>
    /// Restoring a knife ends with its SetBaseData call.
    /// </summary>
    public void LoadKnifeScriptableDataFromLocal()
    {
        for (int i = 0; i < knifeList.Length; i++)
        {
            KnifeScriptableData saved = PlayerPrefSerialization.Load<KnifeScriptableData>(knifeList[i].ItemID);
            if (saved != null)
            {
                SetKnifeScriptableData(knifeList[i], saved);
            }
        }
    }

    public void LoadMaskScriptableDataFromLocal()
    {
        for (int i = 0; i < maskList.Length; i++)
        {
            MaskScriptableData saved = PlayerPrefSerialization.Load<MaskScriptableData>(maskList[i].ItemID);
            if (saved != null)
            {
                SetMaskScriptableData(maskList[i], saved);
            }
        }
    }

    public void LoadJacketScriptableDataFromLocal()
    {
        for (int i = 0; i < jacketList.Length; i++)
        {
            JacketScriptableData saved = PlayerPrefSerialization.Load<JacketScriptableData>(jacketList[i].ItemID);
            if (saved != null)
            {
                SetJacketScriptableData(jacketList[i], saved);
            }
        }
    }

    /// <summary>
    /// Restores each character's armour stats together with its MaskID and JacketID links.
    /// </summary>
    public void LoadCharacterScriptableDataFromLocal()
    {
        for (int i = 0; i < characterList.Length; i++)
        {
            CharacterScriptableData saved = PlayerPrefSerialization.Load<CharacterScriptableData>(characterList[i].ItemID);
            if (saved != null)
            {
                SetCharacterScriptableData(characterList[i], saved);
            }
        }
    }

    /// <summary>
    /// Looks up the save by playerData.id and copies it in through SetPlayerData. That call also
    /// appends a DigiGrenade entry when none is found and finishes with SetCurrentData.
    /// </summary>
    public void LoadPlayerDataScriptableDataFromLocal()
    {
        SetPlayerData(playerData, PlayerPrefSerialization.Load<PlayerData>(playerData.id));
    }

    /// <summary>
    /// After this copy, the restored rank fields are what ListOfUnlockItemInBetween compares.
    /// </summary>
    public void LoadPlayerProfileScriptableDataFromLocal()
    {
        SetPlayerProfile(playerProfile, PlayerPrefSerialization.Load<PlayerProfile>(playerProfile.saveTag));
    }

    /// <summary>
    /// Uses the same key as both mission save methods. Unlike LoadMissionScriptableDataFromLocal it
    /// goes through SetPlayerMissionData, with the same effect: only playerMissions is copied.
    /// </summary>
    void LoadPlayerMissionDataScriptableDataFromLocal()
    {
        SetPlayerMissionData(playerMissionData, PlayerPrefSerialization.Load<PlayerMissionData>("PlayerMissionData"));
    }

    /// <summary>
    /// Goes through the AchivementsListScriptable overload of SetAchivement, which also links
    /// playerProfile to the achievements again.
    /// </summary>
    public void LoadAchivementListDataScriptableDataFromLocal()
    {
        SetAchivement(PlayerPrefSerialization.Load<AchivementsListScriptable>("AchivementsListScriptable"));
    }

    /// <summary>
    /// Each market load swaps the item array inside the existing asset rather than replacing the
    /// asset.
    /// </summary>
    public void LoadGoldListDataScriptableDataFromLocal()
    {
        SetGoldData(PlayerPrefSerialization.Load<MarketItemsDataList>("goldItems"));
    }

    public void LoadCashListDataScriptableDataFromLocal()
    {
        SetCashData(PlayerPrefSerialization.Load<MarketItemsDataList>("cashItems"));
    }

    public void LoadEnergyListDataScriptableDataFromLocal()
    {
        SetEnergyData(PlayerPrefSerialization.Load<EnergyItemList>("energyItems"));
    }

    public void LoadVersionDataFromLocal()
    {
        
        // Copies every version counter from the stored copy into versionData.
        SetVersionData(PlayerPrefSerialization.Load<VersionScriptableData>("versionID"));
    }
    #endregion

    #region Set and Update ScriptableData

    /// <summary>
    /// Copies all sixteen counters field by field into the existing versionData asset instead of
    /// replacing the reference, so any holder of versionData and the next save see the new numbers.
    /// A counter added to VersionScriptableData is only copied or reset once it is listed here and
    /// in ResetVersionData.
    /// </summary>
    public void SetVersionData(VersionScriptableData serverVersionData)
    {
        versionData.store_bullet_version = serverVersionData.store_bullet_version;
        versionData.store_grenade_version = serverVersionData.store_grenade_version;
        versionData.store_gun_version = serverVersionData.store_gun_version;
        versionData.store_knife_version = serverVersionData.store_knife_version;
        versionData.store_scope_version = serverVersionData.store_scope_version;
        versionData.store_silencer_version = serverVersionData.store_silencer_version;
        versionData.store_tactical_version = serverVersionData.store_tactical_version;
        versionData.store_texture_version = serverVersionData.store_texture_version;

        versionData.store_jacket_data = serverVersionData.store_jacket_data;
        versionData.store_mask_data = serverVersionData.store_mask_data;
        versionData.store_character_data = serverVersionData.store_character_data;
        versionData.achievement_version = serverVersionData.achievement_version;

        versionData.gold_version = serverVersionData.gold_version;
        versionData.cash_version = serverVersionData.cash_version;
        versionData.energy_version = serverVersionData.energy_version;

        versionData.bundles = serverVersionData.bundles;
    }

    /// <summary>
    /// Zeroes the same sixteen counters that SetVersionData copies. Only the in-memory asset
    /// changes; PlayerPrefs keeps the old values until SaveVersionScriptableDataToLocal runs.
    /// </summary>
    public void ResetVersionData()
    {
        versionData.store_bullet_version = 0;
        versionData.store_grenade_version = 0;
        versionData.store_gun_version = 0;
        versionData.store_knife_version = 0;
        versionData.store_scope_version = 0;
        versionData.store_silencer_version = 0;
        versionData.store_tactical_version = 0;
        versionData.store_texture_version = 0;

        versionData.store_jacket_data = 0;
        versionData.store_mask_data = 0;
        versionData.store_character_data = 0;
        versionData.achievement_version = 0;

        versionData.gold_version = 0;
        versionData.cash_version = 0;
        versionData.energy_version = 0;

        versionData.bundles = 0;
    }
    /// <summary>
    /// Base step of every item copy: it copies the store-level fields shared by all catalogue
    /// types. IsInUse and IsPurchased are reset to false whatever the source holds, so neither
    /// loaded nor server data carries those two flags in.
    /// </summary>
    void SetStroreItemScriptableData(StoreScriptableData toItem, StoreScriptableData fromItem)
    {
        if (fromItem == null)
        {
            Debug.Log("yyy " + toItem.ItemID);
        }
        toItem.ItemDisplatName = fromItem.ItemDisplatName;
        toItem.ItemLevelToUnlock = fromItem.ItemLevelToUnlock;
        toItem.Description = fromItem.Description;
        toItem.IsUnlock = fromItem.IsUnlock;
        toItem.ValueType = fromItem.ValueType;
        toItem.ItemCategory = fromItem.ItemCategory;
        toItem.Cost = fromItem.Cost;
        toItem.IsInUse = false;
        toItem.IsPurchased = false;
    }

    /// <summary>
    /// Middle layer for guns, grenades and knives. It copies the store fields first, then the
    /// damage and weapon-kind fields every weapon shares.
    /// </summary>
    void SetBaseWeaponItemScriptableData(BaseWeaponScriptableData toItem, BaseWeaponScriptableData fromItem)
    {
        SetStroreItemScriptableData(toItem, fromItem);

        toItem.Damage = fromItem.Damage;
        toItem.BaseDamage = fromItem.BaseDamage;
        toItem.MaxDamage = fromItem.MaxDamage;
        toItem.WeaponCategory = fromItem.WeaponCategory;
        toItem.WeaponType = fromItem.WeaponType;
        toItem.TotalKillByWeapon = fromItem.TotalKillByWeapon;
    }

    /// <summary>
    /// Public entry for a batch of guns, merged into gunList by ItemID.
    /// </summary>
    public void SetGunScriptableData(GunScriptableData[] fromItem)
    {
        SetGunScriptableData(gunList,fromItem);
    }


    /// <summary>
    /// Merges by ItemID. For each incoming item the target array is searched in order, the first
    /// match is overwritten, and the search stops. Unmatched incoming items are dropped, and
    /// targets with no incoming copy keep their values. A repeated incoming ID overwrites the same
    /// target again, so the last copy wins. Incoming [A, C] over target [A, B] updates A, leaves B
    /// and ignores C.
    /// </summary>
    void SetGunScriptableData(GunScriptableData[] toItem, GunScriptableData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < toItem.Length; j++)
            {
                if (fromItem[i].ItemID == toItem[j].ItemID)
                {
                    SetGunScriptableData(toItem[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Copies the whole gun: the weapon base, stat groups of current, base and max values, the
    /// allowed attachment lists, the fitted attachment IDs and the per-gun statistics.
    /// </summary>
    void SetGunScriptableData(GunScriptableData toItem, GunScriptableData fromItem)
    {
        SetBaseWeaponItemScriptableData(toItem, fromItem);

        toItem.GunCategory = fromItem.GunCategory;
        toItem.GunType = fromItem.GunType;
        toItem.GunFireType = fromItem.GunFireType;
        toItem.Accuracy = fromItem.Accuracy;
        toItem.BaseAccuracy = fromItem.BaseAccuracy;
        toItem.MaxAccuracy = fromItem.MaxAccuracy;
        toItem.AccuracyDropPerShot = fromItem.AccuracyDropPerShot;
        toItem.AccuracyRecoverRate = fromItem.AccuracyRecoverRate;
        toItem.ZoomSpeed = fromItem.ZoomSpeed;
        toItem.ZoomFOV = fromItem.ZoomFOV;
        toItem.Recoil = fromItem.Recoil;
        toItem.BaseRecoil = fromItem.BaseRecoil;
        toItem.MaxRecoil = fromItem.MaxRecoil;
        toItem.CameraShake = fromItem.CameraShake;
        toItem.RecoilSmoothTime = fromItem.RecoilSmoothTime;
        toItem.RateOfFire = fromItem.RateOfFire;
        toItem.BaseRateOfFire = fromItem.BaseRateOfFire;
        toItem.MaxRateOfFire = fromItem.MaxRateOfFire;
        toItem.AmmoCapacity = fromItem.AmmoCapacity;
        toItem.MagazineCapacity = fromItem.MagazineCapacity;
        toItem.BaseMagazineCapacity = fromItem.BaseMagazineCapacity;
        toItem.MaxMagazineCapacity = fromItem.MaxMagazineCapacity;
        toItem.Mobility = fromItem.Mobility;
        toItem.BaseMobility = fromItem.BaseMobility;
        toItem.MaxMobility = fromItem.MaxMobility;
        toItem.MinDamage = fromItem.MinDamage;
        toItem.MinRange = fromItem.MinRange;
        toItem.Range = fromItem.Range;
        toItem.BaseRange = fromItem.BaseRange;
        toItem.MaxRange = fromItem.MaxRange;

        toItem.TypeOfScopeAvilable = fromItem.TypeOfScopeAvilable;
        toItem.TypeOfSilencerAvilable = fromItem.TypeOfSilencerAvilable;
        toItem.BulletsList = fromItem.BulletsList;
        toItem.AvilableTextures = fromItem.AvilableTextures;
        toItem.TypeOfTacticalDeviceAvilable = fromItem.TypeOfTacticalDeviceAvilable;

        // Fitted attachment IDs come from the source as well, so a merge also changes which
        // bullet, scope, silencer, device and texture the gun has selected.
        toItem.CurrentBulletID = fromItem.CurrentBulletID;
        toItem.CurrentScopeID = fromItem.CurrentScopeID;
        toItem.CurrentSilencerID = fromItem.CurrentSilencerID;
        toItem.CurrentTacticalDeviceID = fromItem.CurrentTacticalDeviceID;
        toItem.CurrentTextureID = fromItem.CurrentTextureID;

        toItem.HeadShots = fromItem.HeadShots;
        toItem.LongShots = fromItem.LongShots;
        toItem.NoOfTimeSelectedByPlayer = fromItem.NoOfTimeSelectedByPlayer;
        toItem.ShotFired = fromItem.ShotFired;
        toItem.AccuracyPercentage = fromItem.AccuracyPercentage;
        toItem.DoubleKill = fromItem.DoubleKill;
        toItem.TripleKill = fromItem.TripleKill;

        // Runs last, so it works on the freshly copied values.
        toItem.SetData();
    }

    /// <summary>
    /// Batch grenade entry, merged into grenadeList with the same ItemID matching as guns.
    /// </summary>
    public void SetGrenadeScriptableData(GrenadeScriptableData[] fromItem)
    {
        SetGrenadeScriptableData(grenadeList,fromItem);
    }

    void SetGrenadeScriptableData(GrenadeScriptableData[] toItem, GrenadeScriptableData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < toItem.Length; j++)
            {
                if (fromItem[i].ItemID == toItem[j].ItemID)
                {
                    SetGrenadeScriptableData(toItem[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Grenades get no follow-up call after copying, unlike guns and knives.
    /// </summary>
    void SetGrenadeScriptableData(GrenadeScriptableData toItem, GrenadeScriptableData fromItem)
    {
        SetBaseWeaponItemScriptableData(toItem, fromItem);

        toItem.GrenadeType = fromItem.GrenadeType;
        toItem.FireTime = fromItem.FireTime;
        toItem.TravelTime = fromItem.TravelTime;
        toItem.FlyTime = fromItem.FlyTime;
        toItem.Range = fromItem.Range;
        toItem.BaseRange = fromItem.BaseRange;
        toItem.MaxRange = fromItem.MaxRange;
        toItem.ExplosionTime = fromItem.ExplosionTime;
        toItem.BaseExplosionTime = fromItem.BaseExplosionTime;
        toItem.MaxExplosionTime = fromItem.MaxExplosionTime;
        toItem.ExplosionForce = fromItem.ExplosionForce;
        toItem.ShakeCamera = fromItem.ShakeCamera;
        toItem.CameraShakeViolence = fromItem.CameraShakeViolence;
        toItem.ShakeDecreaseFactor = fromItem.ShakeDecreaseFactor;
        toItem.PoolType = fromItem.PoolType;
    }
    /// <summary>
    /// Batch knife entry, merged into knifeList by ItemID.
    /// </summary>
    public void SetKnifeScriptableData(KnifeScriptableData[] fromItem)
    {
        SetKnifeScriptableData(knifeList,fromItem);
    }

    void SetKnifeScriptableData(KnifeScriptableData[] toItem, KnifeScriptableData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < toItem.Length; j++)
            {
                if (fromItem[i].ItemID == toItem[j].ItemID)
                {
                    SetKnifeScriptableData(toItem[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    void SetKnifeScriptableData(KnifeScriptableData toItem, KnifeScriptableData fromItem)
    {
        SetBaseWeaponItemScriptableData(toItem, fromItem);

        toItem.DoubleKillWithKnife = fromItem.DoubleKillWithKnife;
        toItem.TotalKillByWeapon = fromItem.TotalKillByWeapon;

        // Runs after the copy, as SetData does for guns.
        toItem.SetBaseData();
    }

    /// <summary>
    /// Middle layer for scopes, silencers, tactical devices, textures and bullets. It copies the
    /// store fields, then the accessory category and the stat fields every accessory shares.
    /// </summary>
    void SetAccessoriesScriptableData(Accessories toItem, Accessories fromItem)
    {
        SetStroreItemScriptableData(toItem, fromItem);

        toItem.GunAccessories = fromItem.GunAccessories;
        toItem.GunAccessoriesCategory = fromItem.GunAccessoriesCategory;
        toItem.Accuracy = fromItem.Accuracy;
        toItem.Recoil = fromItem.Recoil;
        toItem.Range = fromItem.Range;
        toItem.Damage = fromItem.Damage;
        toItem.RateOfFire = fromItem.RateOfFire;
        toItem.ReloadSpeed = fromItem.ReloadSpeed;
        toItem.MagazineCapacity = fromItem.MagazineCapacity;
        toItem.Mobility = fromItem.Mobility;
    }

    /// <summary>
    /// Merges into silencerList by ItemID. Each accessory and armour entry searches its own list
    /// directly rather than through a two-array helper, but the rules match the gun merge: first
    /// match wins and unmatched input is dropped.
    /// </summary>
    public void SetSilencerScriptableData(SilencerData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < silencerList.Length; j++)
            {
                if (fromItem[i].ItemID == silencerList[j].ItemID)
                {
                    SetSilencerScriptableData(silencerList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Accessory fields plus the silencer kind.
    /// </summary>
    void SetSilencerScriptableData(SilencerData toItem, SilencerData fromItem)
    {
        SetAccessoriesScriptableData(toItem, fromItem);

        toItem.SilencerType = fromItem.SilencerType;
    }

    /// <summary>
    /// Same ItemID merge as silencers, into scopeList.
    /// </summary>
    public void SetScopeScriptableData(ScopeData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < scopeList.Length; j++)
            {
                if (fromItem[i].ItemID == scopeList[j].ItemID)
                {
                    SetScopeScriptableData(scopeList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    void SetScopeScriptableData(ScopeData toItem, ScopeData fromItem)
    {
        SetAccessoriesScriptableData(toItem, fromItem);

        toItem.ScopeType = fromItem.ScopeType;
    }

    public void SetTacticalDeviceScriptableData(TacticalDevice[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < tacDeviceList.Length; j++)
            {
                if (fromItem[i].ItemID == tacDeviceList[j].ItemID)
                {
                    SetTacticalDeviceScriptableData(tacDeviceList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Tactical devices and textures carry only the accessory fields.
    /// </summary>
    void SetTacticalDeviceScriptableData(TacticalDevice toItem, TacticalDevice fromItem)
    {
        SetAccessoriesScriptableData(toItem, fromItem);
    }

    public void SetWeaponeTextureScriptableData(WeaponeTexture[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < weaponTextureList.Length; j++)
            {
                if (fromItem[i].ItemID == weaponTextureList[j].ItemID)
                {
                    SetWeaponeTextureScriptableData(weaponTextureList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    void SetWeaponeTextureScriptableData(WeaponeTexture toItem, WeaponeTexture fromItem)
    {
        SetAccessoriesScriptableData(toItem, fromItem);
    }

    public void SetBulletScriptableData(BulletData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < bulletList.Length; j++)
            {
                if (fromItem[i].ItemID == bulletList[j].ItemID)
                {
                    SetBulletScriptableData(bulletList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Bullets add their type fields and PoolType on top of the accessory fields.
    /// </summary>
    void SetBulletScriptableData(BulletData toItem, BulletData fromItem)
    {
        SetAccessoriesScriptableData(toItem, fromItem);
        toItem.BulletType = fromItem.BulletType;
        toItem.BulletWholeType = fromItem.BulletWholeType;
        toItem.PoolType = fromItem.PoolType;
    }

    /// <summary>
    /// Masks and jackets found by ItemID go straight to SetArmourScriptableData. The single-item
    /// overloads below do the same, so either path copies identical fields.
    /// </summary>
    public void SetMaskScriptableData(MaskScriptableData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < maskList.Length; j++)
            {
                if (fromItem[i].ItemID == maskList[j].ItemID)
                {
                    SetArmourScriptableData(maskList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    void SetMaskScriptableData(MaskScriptableData toItem, MaskScriptableData fromItem)
    {
        SetArmourScriptableData(toItem, fromItem);
    }

    public void SetJacketScriptableData(JacketScriptableData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < jacketList.Length; j++)
            {
                if (fromItem[i].ItemID == jacketList[j].ItemID)
                {
                    SetArmourScriptableData(jacketList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    void SetJacketScriptableData(JacketScriptableData toItem, JacketScriptableData fromItem)
    {
        SetArmourScriptableData(toItem, fromItem);
    }
    #region Character
    /// <summary>
    /// Batch character entry, merged into characterList by ItemID.
    /// </summary>
    public void SetCharacterScriptableData(CharacterScriptableData[] fromItem)
    {
        for (int i = 0; i < fromItem.Length; i++)
        {
            for (int j = 0; j < characterList.Length; j++)
            {
                if (fromItem[i].ItemID == characterList[j].ItemID)
                {
                    SetCharacterScriptableData(characterList[j], fromItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Characters copy the armour fields plus their MaskID and JacketID.
    /// </summary>
    void SetCharacterScriptableData(CharacterScriptableData toItem, CharacterScriptableData fromItem)
    {
        SetArmourScriptableData(toItem, fromItem);
        toItem.MaskID = fromItem.MaskID;
        toItem.JacketID = fromItem.JacketID;
    }
    /// <summary>
    /// Bottom layer for masks, jackets and characters. It copies the store fields, the armour kind
    /// and accessories, six damage-resistance percentages (leg, hand, torso, head, grenade and
    /// knife) and Health.
    /// </summary>
    void SetArmourScriptableData(ArmourScriptableData toItem, ArmourScriptableData fromItem)
    {
        SetStroreItemScriptableData(toItem, fromItem);

        toItem.ArmoutType = fromItem.ArmoutType;
        toItem.CharacterAccessories = fromItem.CharacterAccessories;
        toItem.LegDamageResistancePercentage = fromItem.LegDamageResistancePercentage;
        toItem.HandDamageResistancePercentage = fromItem.HandDamageResistancePercentage;
        toItem.TorsoDamageResistancePercentage = fromItem.TorsoDamageResistancePercentage;
        toItem.HeadDamageResistancePercentage = fromItem.HeadDamageResistancePercentage;
        toItem.GrenadeDamageResistancePercentage = fromItem.GrenadeDamageResistancePercentage;
        toItem.KnifeDamageResistancePercentage = fromItem.KnifeDamageResistancePercentage;
        toItem.Health = fromItem.Health;
    }
    #endregion
    /// <summary>
    /// Public entry that copies a server or loaded PlayerData into the existing playerData asset.
    /// </summary>
    public void SetPlayerData(PlayerData fromItem)
    {
        SetPlayerData(playerData, fromItem);
    }

    /// <summary>
    /// Copies registration flags, settings, equipped IDs and every purchased-ID list, then grenade
    /// data, achievements and Version. It finishes with SetCurrentData so that call sees the copied
    /// values.
    /// </summary>
    void SetPlayerData(PlayerData toItem, PlayerData fromItem)
    {
        toItem.IsRegistered = fromItem.IsRegistered;
        toItem.IsGuestUser = fromItem.IsGuestUser;
        toItem.playerSettings = fromItem.playerSettings;

        toItem.CurrentCharacterID = fromItem.CurrentCharacterID;
        toItem.CurrentMaskID = fromItem.CurrentMaskID;
        toItem.CurrentJacketID = fromItem.CurrentJacketID;
        toItem.CurrentWeaponIDList = fromItem.CurrentWeaponIDList;

        toItem.purchasedGunList = fromItem.purchasedGunList;
        toItem.purchasedGrenadeList = fromItem.purchasedGrenadeList;
        toItem.purchasedSilencerIDList = fromItem.purchasedSilencerIDList;
        toItem.purchasedScopeIDList = fromItem.purchasedScopeIDList;
        toItem.purchasedBulletIDList = fromItem.purchasedBulletIDList;
        toItem.purchasedTextureIDList = fromItem.purchasedTextureIDList;
        toItem.purchasedTacDeviceIDList = fromItem.purchasedTacDeviceIDList;
        toItem.purchasedCharacterIDList = fromItem.purchasedCharacterIDList;
        toItem.purchasedMaskIDList = fromItem.purchasedMaskIDList;
        toItem.purchasedJacketIDList = fromItem.purchasedJacketIDList;
        toItem.purchasedBundleIDList = fromItem.purchasedBundleIDList;

        // A null grenadeData in the source leaves the target's existing grenade list in place
        // instead of clearing it.
        if(fromItem.grenadeData != null)
        {
            toItem.grenadeData = fromItem.grenadeData;
        }
        else
        {
            Debug.Log("yyyyyyyy");
        }
        // Runs after the optional copy, so it checks whichever grenade list the target now holds.
        // When GetGrenadeData finds no DigiGrenade entry, a new GrenadeServerData with only its id
        // set is appended.
        if(toItem.GetGrenadeData("DigiGrenade") == null)
        {
            Debug.Log("sdf");
            GrenadeServerData grenade = new GrenadeServerData();
            grenade.id = "DigiGrenade";
            toItem.grenadeData.Add(grenade);
        }
        toItem.completedAchivement = fromItem.completedAchivement;
        toItem. Version = fromItem.Version;
        toItem.SetCurrentData();
    }

    /// <summary>
    /// Public entry that copies a server or loaded profile into the existing playerProfile asset.
    /// </summary>
    public void SetPlayerProfile(PlayerProfile fromItem)
    {
        SetPlayerProfile(playerProfile, fromItem);
    }

    /// <summary>
    /// Copies identity, currencies, rank, experience and every lifetime match and kill counter. The
    /// CurrentRank and PreviousRank copied here are the pair ListOfUnlockItemInBetween compares.
    /// </summary>
    void SetPlayerProfile(PlayerProfile toItem, PlayerProfile fromItem)
    {
        toItem.PlayerName = fromItem.PlayerName;
        toItem.PlayerId = fromItem.PlayerId;
        toItem.PlayerFBID = fromItem.PlayerFBID;
        toItem.PlayerFBFirstName = fromItem.PlayerFBFirstName;
        toItem.PlayerFBLastName = fromItem.PlayerFBLastName;
        toItem.Cash = fromItem.Cash;
        toItem.Gold = fromItem.Gold;
        toItem.Country = fromItem.Country;
        toItem.predatorSelectionCount = fromItem.predatorSelectionCount;
        toItem.protectorSelectionCount = fromItem.protectorSelectionCount;

        toItem.Title = fromItem.Title;
        toItem.KillSignID = fromItem.KillSignID;
        toItem.CurrentRank = fromItem.CurrentRank;
        toItem.PreviousRank = fromItem.PreviousRank;
        toItem.TotalExperiance = fromItem.TotalExperiance;
        toItem.TotalScore = fromItem.TotalScore;
        toItem.AssistPoint = fromItem.AssistPoint;
        toItem.TotalHeadShots = fromItem.TotalHeadShots;
        toItem.TotalKills = fromItem.TotalKills;
        toItem.DoubleKills = fromItem.DoubleKills;
        toItem.TripleKills = fromItem.TripleKills;
        toItem.RageKills = fromItem.RageKills;
        toItem.SucideKills = fromItem.SucideKills;
        toItem.TotalDeath = fromItem.TotalDeath;
        toItem.KillAccuracy = fromItem.KillAccuracy;
        toItem.QuadKill = fromItem.QuadKill;
        toItem.NearDeathKill = fromItem.NearDeathKill;
        toItem.GrenadeKill = fromItem.GrenadeKill;
        toItem.KnifeKill = fromItem.KnifeKill;
        toItem.SonarSpot = fromItem.SonarSpot;
        toItem.TotalAmmoUsed = fromItem.TotalAmmoUsed;
        toItem.TotalCreditSpend = fromItem.TotalCreditSpend;
        toItem.TotalDeathMatchWon = fromItem.TotalDeathMatchWon;
        toItem.TotalDeathMatchPlayed = fromItem.TotalDeathMatchPlayed;
        toItem.TotalTimeDeathMatchPlayed = fromItem.TotalTimeDeathMatchPlayed;
        toItem.TotalTeamMatchWon = fromItem.TotalTeamMatchWon;
        toItem.TotalTeamMatchPlayed = fromItem.TotalTeamMatchPlayed;
        toItem.TotalTimeTeamMatchPlayed = fromItem.TotalTimeTeamMatchPlayed;
        toItem.TotalFlagMatchWon = fromItem.TotalFlagMatchWon;
        toItem.TotaIntelMatchPlayed = fromItem.TotaIntelMatchPlayed;
        toItem.TotalIntelCpatured = fromItem.TotalIntelCpatured;
        toItem.TotalTimeIntelMatchPlayed = fromItem.TotalTimeIntelMatchPlayed;
        toItem.LastServerTime = fromItem.LastServerTime;
        toItem.ExperianceLevelImgPath = fromItem.ExperianceLevelImgPath;
    }

    /// <summary>
    /// Only the missions collection is taken; the target asset itself is kept.
    /// </summary>
    void SetPlayerMissionData(PlayerMissionData toItem, PlayerMissionData fromItem)
    {
        toItem.playerMissions = fromItem.playerMissions;
    }

    /// <summary>
    /// The parameter shares the field's name, so the prefix this. selects the field. After the
    /// array is swapped in, SetPlayerProfileInAchivement is called with playerProfile. The array
    /// overload below skips that call.
    /// </summary>
    public void SetAchivement(AchivementsListScriptable achivementList)
    {
        this.achivementList.achivementList = achivementList.achivementList;
        this.achivementList.SetPlayerProfileInAchivement(playerProfile);
    }

    /// <summary>
    /// Replaces the array only, without linking playerProfile.
    /// </summary>
    public void SetAchivement(Achivement[] achivementList)
    {
        this.achivementList.achivementList = achivementList;
    }

    /// <summary>
    /// Each market setter keeps the existing list asset and swaps only its array. It takes either a
    /// whole list asset or a bare array.
    /// </summary>
    public void SetGoldData(MarketItemsDataList marketItemDataList)
    {
        goldMarketItemDataList.itemList = marketItemDataList.itemList;
    }

    public void SetGoldData(MarketItem[] marketItemList)
    {
        goldMarketItemDataList.itemList = marketItemList;
    }

    /// <summary>
    /// The energy list is filled the same way, through its energyList field.
    /// </summary>
    public void SetEnergyData(EnergyItemList energyItemList)
    {
        energyMarketItemDataList.energyList = energyItemList.energyList;
    }

    public void SetEnergyData(MarketItem[] energyItemList)
    {
        energyMarketItemDataList.energyList = energyItemList;
    }

    public void SetCashData(MarketItemsDataList marketItemDataList)
    {
        cashMarketItemDataList.itemList = marketItemDataList.itemList;
    }

    public void SetCashData(MarketItem[] marketItemList)
    {
        cashMarketItemDataList.itemList = marketItemList;
    }
    #endregion

    #region Get ScriptableData

    /// <summary>
    /// Maps a store category to its catalogue getter. Gun and Pistol both search gunList. Any
    /// category without a case, accessories included, returns null, just as a missing ID does.
    /// </summary>
    public StoreScriptableData GetStoreItem(StoreItemCategory itemCategory, string itemId)
    {
        switch (itemCategory)
        {
            case StoreItemCategory.Gun:
            case StoreItemCategory.Pistol:
                return GetGun(itemId);
            case StoreItemCategory.Grenade:
                return GetGrenade(itemId);
            case StoreItemCategory.knife:
                return GetKnife(itemId);
            case StoreItemCategory.Character:
                return GetCharacter(itemId);
            case StoreItemCategory.Jacket:
                return GetJacket(itemId);
            case StoreItemCategory.Mask:
                return GetMask(itemId);
            default:
                return null;
        }
    }

    /// <summary>
    /// Black-market variant that covers guns, grenades, characters, jackets and masks. Any other
    /// value returns null.
    /// </summary>
    public StoreScriptableData GetStoreItem(BlackMarketItemCategory itemCategory, string itemId)
    {
        switch (itemCategory)
        {
            case BlackMarketItemCategory.Gun:
                return GetGun(itemId);
            case BlackMarketItemCategory.Grenade:
                return GetGrenade(itemId);
            case BlackMarketItemCategory.Character:
                return GetCharacter(itemId);
            case BlackMarketItemCategory.Jacket:
                return GetJacket(itemId);
            case BlackMarketItemCategory.Mask:
                return GetMask(itemId);
            default:
                return null;
        }
    }

    /// <summary>
    /// Bundle variant, the only one here that also reaches the five accessory lists. Energy has no
    /// catalogue item and returns null, the same as an unknown category.
    /// </summary>
    public StoreScriptableData GetBundleItem(BundleItemCategory itemCategory, string itemId)
    {
        switch (itemCategory)
        {
            case BundleItemCategory.Gun:
                return GetGun(itemId);
            case BundleItemCategory.Grenade:
                return GetGrenade(itemId);
            case BundleItemCategory.Character:
                return GetCharacter(itemId);
            case BundleItemCategory.Jacket:
                return GetJacket(itemId);
            case BundleItemCategory.Mask:
                return GetMask(itemId);
            case BundleItemCategory.Silencer:
                return GetSilencerData(itemId);
            case BundleItemCategory.Scope:
                return GetScopeData(itemId);
            case BundleItemCategory.Bullet:
                return GetBulletData(itemId);
            case BundleItemCategory.Texture:
                return GetWeaponTextureData(itemId);
            case BundleItemCategory.TacDevice:
                return GetTacticleData(itemId);
            case BundleItemCategory.Energy:
                return null;
            default:
                return null;
        }
    }

    /// <summary>
    /// Tries guns, then grenades, then knives, and returns the first hit. An ID present in more
    /// than one weapon list resolves to the gun, and null comes back when none match.
    /// </summary>
    public BaseWeaponScriptableData GetWeapon(string id)
    {
        BaseWeaponScriptableData weapon = GetGun(id);
        if(weapon == null)
        {
            weapon = GetGrenade(id);
        }

        if(weapon == null)
        {
            weapon = GetKnife(id);
        }
        return weapon;
    }

    /// <summary>
    /// Each getter below is a linear search by ItemID using ordinal, case-sensitive string
    /// equality. It returns the first match or null, so cost grows with list length and repeated
    /// IDs hide all but the first.
    /// </summary>
    public GunScriptableData GetGun(string itemID)
    {
        for (int i = 0; i <gunList.Length; i++)
        {
            if (gunList[i].ItemID == itemID)
            {
                return gunList[i];
            }
        }
        return null;
    }

    public GrenadeScriptableData GetGrenade(string itemID)
    {
        for (int i = 0; i < grenadeList.Length; i++)
        {
            if (grenadeList[i].ItemID == itemID)
            {
                return grenadeList[i];
            }
        }
        return null;
    }

    public KnifeScriptableData GetKnife(string itemID)
    {
        for (int i = 0; i < knifeList.Length; i++)
        {
            if (knifeList[i].ItemID == itemID)
            {
                return knifeList[i];
            }
        }
        return null;
    }

    public CharacterScriptableData GetCharacter(string itemID)
    {
        for (int i = 0; i < characterList.Length; i++)
        {
            if (characterList[i].ItemID == itemID)
            {
                return characterList[i];
            }
        }
        return null;
    }

    public JacketScriptableData GetJacket(string itemID)
    {
        for (int i = 0; i < jacketList.Length; i++)
        {
            if (jacketList[i].ItemID == itemID)
            {
                return jacketList[i];
            }
        }
        return null;
    }

    public MaskScriptableData GetMask(string itemID)
    {
        for (int i = 0; i < maskList.Length; i++)
        {
            if (maskList[i].ItemID == itemID)
            {
                return maskList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same search over any store array the caller passes. Array covariance lets gunList or
    /// scopeList be passed as StoreScriptableData[].
    /// </summary>
    public StoreScriptableData GetItem(StoreScriptableData[] list,string itemID)
    {
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].ItemID == itemID)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as GetKnife, reduced to a yes or no.
    /// </summary>
    public bool IsKnife(string itemID)
    {
        for (int i = 0; i < knifeList.Length; i++)
        {
            if (knifeList[i].ItemID == itemID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps an accessory category to its own list's getter. Any other value returns null.
    /// </summary>
    public Accessories GetAccessorie(GunAccessoriesCategory type, string itemID)
    {
        switch (type)
        {
            case GunAccessoriesCategory.Bullet:
                return GetBulletData(itemID);
            case GunAccessoriesCategory.Scope:
                return GetScopeData(itemID);
            case GunAccessoriesCategory.Silencer:
                return GetSilencerData(itemID);
            case GunAccessoriesCategory.TacDevice:
                return GetTacticleData(itemID);
            case GunAccessoriesCategory.Texture:
                return GetWeaponTextureData(itemID);
            default:
                return null;
        }
    }

    public SilencerData GetSilencerData(string itemID)
    {
        for (int i = 0; i < silencerList.Length; i++)
        {
            if (silencerList[i].ItemID == itemID)
            {
                return silencerList[i];
            }
        }
        return null;
    }

    public ScopeData GetScopeData(string itemID)
    {
        for (int i = 0; i < scopeList.Length; i++)
        {
            if (scopeList[i].ItemID == itemID)
            {
                return scopeList[i];
            }
        }
        return null;
    }

    public TacticalDevice GetTacticleData(string itemID)
    {
        for (int i = 0; i < tacDeviceList.Length; i++)
        {
            if (tacDeviceList[i].ItemID == itemID)
            {
                return tacDeviceList[i];
            }
        }
        return null;
    }

    public WeaponeTexture GetWeaponTextureData(string itemID)
    {
        for (int i = 0; i < weaponTextureList.Length; i++)
        {
            if (weaponTextureList[i].ItemID == itemID)
            {
                return weaponTextureList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Both GetAccessorie and GetBundleItem route bullet IDs here.
    /// </summary>
    public BulletData GetBulletData(string itemID)
    {
        for (int i = 0; i < bulletList.Length; i++)
        {
            if (bulletList[i].ItemID == itemID)
            {
                return bulletList[i];
            }
        }
        return null;
    }
    #endregion
}
