/*
 * Fetches the player's black-market offers from the game server when the screen is enabled, builds
 * one row for each offer whose store item exists locally, and applies purchases to the player
 * data. OnEnable starts LoadBlackMarketDataFromServer until OnDataLoaded sets isDataLoaded, so a
 * failed or empty load is tried again the next time the screen is enabled. A BlackMarketItemUI row
 * calls OnBuyButtonClick, which charges gold or cash through topMenu. OnItemPurchased then records
 * ownership and equips the item, the player data and profile are posted, and the offer, now marked
 * purchased, is sent back to the server.
 */
#region

using System.Collections;
using System.Collections.Generic;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI;
using Newtonsoft.Json;
using UnityEngine;

#endregion

public class BlackMarketScreen : Mirinia.Smokehead.UI.Screen.ScreenBase
{
    /// <summary>
    /// Offers deserialized from the server response; each successful load replaces the whole list.
    /// </summary>
    public List<BlackMarketItem> blackMarketItemList;
    /// <summary>
    /// Rows that OnDataLoaded appends to, one for each offer whose store item was found; the list
    /// is added to but never cleared here.
    /// </summary>
    public List<BlackMarketItemUI> blackMarketItemUIList;
    public GameObject blackMarketItemPrefeb;
    public Transform blackMarketItemContaner;
    /// <summary>
    /// OnEnable fills this from DataManager.instance only when it is null; when it is assigned in
    /// the Inspector, OnEnable leaves playerData as it is.
    /// </summary>
    public DataManager dataManager;
    /// <summary>
    /// Player state that OnItemPurchased and its helpers modify when something is bought.
    /// </summary>
    PlayerData playerData;

    public GameObject itemNotFoundPopup;
    public GameObject scrollView;

    /// <summary>
    /// Material whose main texture is replaced by the new character's hand texture when a character
    /// is bought.
    /// </summary>
    [SerializeField]
    private Material playerHandMaterial;

    [SerializeField]
    public GameObject loadingImg;


    /// <summary>
    /// Set only after rows are built from a non-empty list, so an empty or failed load runs again
    /// on the next OnEnable.
    /// </summary>
    bool isDataLoaded;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (dataManager == null)
        {
            dataManager = DataManager.instance;
            playerData = dataManager.playerData;
        }
        if (!isDataLoaded)
        {
            loadingImg.SetActive(true);
            // The loading image stays visible until the request completes.
            StartCoroutine(LoadBlackMarketDataFromServer());
        }
    }

    /// <summary>
    /// Sends the analytics event with the screen the player came from; Unity runs Start once for
    /// this component, not on every enable.
    /// </summary>
    void Start()
    {
        var param = new Dictionary<string, object>
        {
            { "Player", DataManager.instance.playerProfile.PlayerId },
            { "Previous Screen", topMenu.previousScreen.ToString() }
        };

        SendAnalyticsEvent(param);
    }

    /// <summary>
    /// Posts the player id, passed through UnityUtility.EncryptData, as the email field, then
    /// decrypts and parses the reply. Each failure path (a transport error, a non-empty error field
    /// or an empty list) hides the scroll view and shows the not-found popup. Only a non-empty list
    /// reaches OnDataLoaded.
    /// </summary>
    IEnumerator LoadBlackMarketDataFromServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(dataManager.playerProfile.PlayerId));
        WWW www = new WWW("http://game-api.example/api/v1/blackmarket/get", form);
        yield return www;
        // Hidden as soon as the request ends, whatever the outcome.
        loadingImg.SetActive(false);

        if (www.error == null)
        {
            BlackMarketServerData dataFromServer = JsonConvert.DeserializeObject<BlackMarketServerData>(UnityUtility.DecryptData(www.text));
            // Only a reply whose error field is empty counts as success.
            if (dataFromServer.error == string.Empty)
            {
                blackMarketItemList = dataFromServer.data;
                if (blackMarketItemList.Count <= 0)
                {
                    this.scrollView.SetActive(false);
                    this.itemNotFoundPopup.SetActive(true);
                }
                else
                {
                    this.scrollView.SetActive(true);
                    this.itemNotFoundPopup.SetActive(false);
                    OnDataLoaded();
                }
            }
            else
            {
                this.scrollView.SetActive(false);
                this.itemNotFoundPopup.SetActive(true);
            }
        }
        else
        {
            this.scrollView.SetActive(false);
            this.itemNotFoundPopup.SetActive(true);
        }
    }

    void OnDataLoaded()
    {
        for (int i = 0; i < blackMarketItemList.Count; i++)
        {
            // Looks up the local catalog entry by item type and id; concatenating string.Empty
            // passes ItemID in string form. An offer with no local entry gets no row but stays in
            // blackMarketItemList.
            StoreScriptableData storeScriptableData = dataManager.GetStoreItem(blackMarketItemList[i].ItemType, blackMarketItemList[i].ItemID + string.Empty);
            if (storeScriptableData != null)
            {
                GameObject bundleItem = Instantiate(blackMarketItemPrefeb);
                // SetParent keeps the world position by default, so local position and scale are
                // reset afterwards to seat the row in the container.
                bundleItem.transform.SetParent(blackMarketItemContaner);
                bundleItem.transform.localPosition = Vector3.zero;
                bundleItem.transform.localScale = Vector3.one;
                BlackMarketItemUI blackMarketItemUI = bundleItem.transform.GetComponent<BlackMarketItemUI>();
                blackMarketItemUI.SetData(blackMarketItemList[i], storeScriptableData, this);
                blackMarketItemUIList.Add(blackMarketItemUI);
            }
        }
        loadingImg.SetActive(false);
        isDataLoaded = true;
    }

    /// <summary>
    /// Charges the offer's Cost as gold when ValueType is Gold and as cash for any other value; the
    /// topMenu calls return whether the player could pay. On success the item is granted and
    /// equipped, player data and profile are posted, and the offer is sent to the server by a
    /// coroutine that this method does not wait for. The returned charge result lets the calling
    /// row refresh its state.
    /// </summary>
    public bool OnBuyButtonClick(BlackMarketItem blackMarketItem, StoreScriptableData storeScriptableData)
    {
        bool isBuySuccessfull;
        if (blackMarketItem.ValueType == CostType.Gold)
            isBuySuccessfull = topMenu.SubstructGold(blackMarketItem.Cost);
        else
            isBuySuccessfull = topMenu.SubstructCash(blackMarketItem.Cost);

        if (isBuySuccessfull)
        {
            OnItemPurchased(storeScriptableData);
            DataManager.instance.serverDataManager.PostPlayerData();
            DataManager.instance.serverDataManager.PostPlayerProfile();
            // Set before PostBlackMarket serializes the offer, so the posted JSON carries
            // Purchased as true.
            blackMarketItem.Purchased = true;
            StartCoroutine(PostBlackMarket(blackMarketItem));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Serializes the whole offer to JSON and posts it together with the player id, each passed
    /// through UnityUtility.EncryptData.
    /// </summary>
    IEnumerator PostBlackMarket(BlackMarketItem blackMarketItem)
    {
        string data = JsonConvert.SerializeObject(blackMarketItem);
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(DataManager.instance.playerProfile.PlayerId));
        form.AddField("data", UnityUtility.EncryptData(data));

        WWW www = new WWW("http://game-api.example/api/v1/blackmarket/set", form);
        yield return www;

        if (www.error == null)
        {

        }
    }

    /// <summary>
    /// Records a bought item as owned in playerData and equips it: the item currently in that slot
    /// is flagged not in use and the current id is switched to this item. Whatever the category,
    /// including knife, which changes no player data, the item ends up flagged unlocked, purchased
    /// and in use.
    /// </summary>
    void OnItemPurchased(StoreScriptableData item)
    {
        switch (item.ItemCategory)
        {
            case StoreItemCategory.Character:
                CharacterScriptableData characterScriptableData = (CharacterScriptableData)item;
                playerData.purchasedCharacterIDList.Add(item.ItemID);
                playerData.CurrentCharacter().IsInUse = false;
                playerData.CurrentCharacterID = item.ItemID;
                Texture2D texture2d = Resources.Load<Texture2D>(characterScriptableData.HandTexturePath());
                playerHandMaterial.mainTexture = texture2d;
                // A character brings its own mask and jacket, and each goes through this same
                // method, so both are recorded, equipped and flagged as well.
                OnItemPurchased(characterScriptableData.CharacterMask());
                OnItemPurchased(characterScriptableData.CharacterJacket());
                break;

            case StoreItemCategory.Grenade:
                playerData.purchasedGrenadeList.Add(item.ItemID);
                // Unlike the other categories, the grenade entry in CurrentWeaponList() is
                // overwritten directly, along with the id list, at the GRENADE index.
                playerData.CurrentWeaponList()[(int)WeaponType.GRENADE].IsInUse = false;
                playerData.CurrentWeaponIDList[(int)WeaponType.GRENADE] = item.ItemID;
                playerData.CurrentWeaponList()[(int)WeaponType.GRENADE] = (GrenadeScriptableData)item;
                break;

            case StoreItemCategory.Gun:
            // Both gun categories go to OnGunPurchased, which picks the pistol or rifle slot.
            case StoreItemCategory.Pistol:
                OnGunPurchased((GunScriptableData)item);
                break;

            case StoreItemCategory.GunAccessories:
                OnGunAccessories((Accessories)item);
                break;

            case StoreItemCategory.Jacket:
                playerData.purchasedJacketIDList.Add(item.ItemID);
                playerData.CurrentJacket().IsInUse = false;
                playerData.CurrentJacketID = item.ItemID;
                break;

            // Knives change no player data; only the flags after the switch are set.
            case StoreItemCategory.knife:
                break;

            case StoreItemCategory.Mask:
                playerData.purchasedMaskIDList.Add(item.ItemID);
                playerData.CurrentMask().IsInUse = false;
                playerData.CurrentMaskID = item.ItemID;
                break;
        }

        item.IsUnlock = true;
        item.IsPurchased = true;
        item.IsInUse = true;
    }

    /// <summary>
    /// Puts the gun in the PISTOLS slot for the Pistol category, or in the RIFLES slot for any
    /// other category, in both the weapon list and the id list. It then clears IsInUse on the gun
    /// it replaced and appends a GunServerData snapshot of the gun's silencer, scope, bullet,
    /// texture and tactical device ids to purchasedGunList.
    /// </summary>
    void OnGunPurchased(GunScriptableData itemData)
    {
        BaseWeaponScriptableData oldWeapon;
        if (itemData.ItemCategory == StoreItemCategory.Pistol)
        {
            oldWeapon = playerData.CurrentWeaponList()[(int)WeaponType.PISTOLS];
            playerData.CurrentWeaponList()[(int)WeaponType.PISTOLS] = itemData;
            playerData.CurrentWeaponIDList[(int)WeaponType.PISTOLS] = itemData.ItemID;
        }
        else
        {
            oldWeapon = playerData.CurrentWeaponList()[(int)WeaponType.RIFLES];
            playerData.CurrentWeaponList()[(int)WeaponType.RIFLES] = itemData;
            playerData.CurrentWeaponIDList[(int)WeaponType.RIFLES] = itemData.ItemID;
        }

        // Expects the slot to have held a weapon before the swap.
        oldWeapon.IsInUse = false;

        GunServerData gunServerData = new GunServerData();
        gunServerData.gunID = itemData.ItemID;
        gunServerData.currentSilencerID = itemData.CurrentSilencerID;
        gunServerData.currentScopeID = itemData.CurrentScopeID;
        gunServerData.currentBulletID = itemData.CurrentBulletID;
        gunServerData.currentTextureID = itemData.CurrentTextureID;
        gunServerData.currentTacticalDeviceID = itemData.CurrentTacticalDeviceID;
        playerData.purchasedGunList.Add(gunServerData);
    }

    /// <summary>
    /// Adds the accessory's id to the owned list for its accessory category; nothing is equipped,
    /// and a category outside the five cases records nothing.
    /// </summary>
    void OnGunAccessories(Accessories item)
    {
        switch (item.GunAccessoriesCategory)
        {
            case GunAccessoriesCategory.Bullet:
                playerData.purchasedBulletIDList.Add(item.ItemID);
                break;

            case GunAccessoriesCategory.Scope:
                playerData.purchasedScopeIDList.Add(item.ItemID);
                break;

            case GunAccessoriesCategory.Silencer:
                playerData.purchasedSilencerIDList.Add(item.ItemID);
                break;

            case GunAccessoriesCategory.TacDevice:
                playerData.purchasedTacDeviceIDList.Add(item.ItemID);
                break;

            case GunAccessoriesCategory.Texture:
                playerData.purchasedTextureIDList.Add(item.ItemID);
                break;
        }
    }

    public void OnRefereshButtonClick(BlackMarketItem blackMarketItem)
    {
        
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// Shape of the decrypted reply; the load reads its error and data fields.
    /// </summary>
    class BlackMarketServerData
    {
        public string error;
        public List<BlackMarketItem> data;
        public int refresh_after;
    }
}
