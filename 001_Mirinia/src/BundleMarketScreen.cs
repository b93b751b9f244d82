/*
 * Downloads the list of item bundles, builds one row per bundle with the local store items it
 * contains, and grants every item of a bundle when the player pays for it. The decrypted reply
 * becomes a ServerData object whose data string is parsed again into BundleData entries. OnEnable
 * starts the download until a reply without an error sets isDataLoaded; after that, enabling the
 * screen again keeps the existing rows. OnBuyButtonClick, called by a BundleMarketUI row, charges
 * gold or cash, runs each item through OnItemPurchased, records the bundle id and posts the player
 * data and profile.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI;
using UnityEngine;
using System.Collections;
using Mirinia.Smokehead.UI.Screen;

public class BundleMarketScreen : ScreenBase
{

	/// <summary>
	/// Filled from DataManager.instance on first enable; playerData is replaced from it in the same
	/// step, overriding any Inspector value.
	/// </summary>
	DataManager dataManager;

	/// <summary>
	/// Bundles parsed from the server; each row holds a reference to its entry, so marking one
	/// purchased is visible to that row.
	/// </summary>
	[SerializeField]
	List<BundleData> bundleList;
	public GameObject itemNotFoundPopup;
	public GameObject scrollView;

	[SerializeField]
	PlayerData playerData;

	[SerializeField]
	GameObject bundleItemPrefeb;

	[SerializeField]
	Transform bundleItemParent;

	[SerializeField]
	private Material playerHandMaterial;

	[SerializeField]
	public GameObject loadingImg;

	/// <summary>
	/// Set after any parse without an error, even of an empty list, so only a transport or server
	/// error makes the next OnEnable download again.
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
			loadingImg.SetActive (true);
            StartCoroutine (LoadBundleMarketDataFromServer ());
		}
	}

	/// <summary>
	/// Sends the arrival analytics event, but only when topMenu is set.
	/// </summary>
	protected void Start()
	{
		base.OnEnable();
		if (topMenu == null)
		{
			return;
		}
		var param = new Dictionary<string, object>
		{
			{ "Player", DataManager.instance.playerProfile.PlayerId },
			{ "Previous Screen", topMenu.previousScreen.ToString() }
		};

		SendAnalyticsEvent(param);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// Requests the bundle list with a GET, decrypts the body with UnityUtility.DecryptData and
	/// parses it in two stages: first the ServerData envelope, then its data string as a list of
	/// BundleData. The loading image is hidden on every path.
	/// </summary>
	IEnumerator LoadBundleMarketDataFromServer()
	{
        WWW www = new WWW ("http://game-api.example/api/v1/bundle/get");
		yield return www;

		if (www.error == null) 
		{
			ServerData dataFromServer = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
			// An error answer carries no bundles: shown as none found.
			if (dataFromServer.error != string.Empty)
			{
				loadingImg.SetActive(false);
				this.scrollView.SetActive(false);
				this.itemNotFoundPopup.SetActive(true);
				yield break;
			}

			// data is a JSON string inside the JSON reply, which is why it is deserialized a
			// second time.
			bundleList = JsonConvert.DeserializeObject<List<BundleData>> (dataFromServer.data);

			isDataLoaded = true;
			loadingImg.SetActive(false);
            if (bundleList.Count <= 0)
            {
                this.scrollView.SetActive(false);
                this.itemNotFoundPopup.SetActive(true);
            }
            else
            {
                this.scrollView.SetActive(true);
                this.itemNotFoundPopup.SetActive(false);
                for (int i = 0; i < bundleList.Count; i++)
                {
                    GameObject bundleItem = Instantiate(bundleItemPrefeb);
                    bundleItem.transform.SetParent(bundleItemParent);
                    bundleItem.transform.localScale = Vector3.one;
                    bundleItem.transform.localPosition = Vector3.zero;
                    BundleMarketUI bundleMarketUI = bundleItem.transform.GetComponent<BundleMarketUI>();

                    List<StoreScriptableData> bundleItemList = new List<StoreScriptableData>();

                    // Items are resolved by category and id through DataManager.GetBundleItem, and
                    // unknown ones are dropped. A row can therefore list fewer items than its
                    // bundle declares, and buying grants only the resolved ones.
                    for (int j = 0; j < bundleList[i].localBundleItems.Count; j++)
                    {
                        StoreScriptableData storeScriptableData = dataManager.GetBundleItem(bundleList[i].localBundleItems[j].itemCategory, bundleList[i].localBundleItems[j].itemId);
                        if (storeScriptableData != null)
                        {
                            bundleItemList.Add(storeScriptableData);
                        }


                    }
                    bundleMarketUI.SetData(bundleList[i], bundleItemList, this);
                }
            }

		}
        else
        {
            loadingImg.SetActive(false);
            this.scrollView.SetActive(false);
            this.itemNotFoundPopup.SetActive(true);
        }
	}

	/// <summary>
	/// Charges bundlePrice as gold, or as cash for any other costType. On success each resolved
	/// item is granted in list order, so with two jackets in one bundle the second ends up
	/// equipped. The bundle id is then added to purchasedBundleIDList, the entry is flagged
	/// purchased, and the player data and profile are posted. Returns whether the charge succeeded.
	/// </summary>
	public bool OnBuyButtonClick(BundleData bundledata, List<StoreScriptableData> storeScriptableDatas)
	{
		bool isBuySuccessfull;
		if (bundledata.costType == CostType.Gold)
			isBuySuccessfull = topMenu.SubstructGold(bundledata.bundlePrice);
		else
			isBuySuccessfull = topMenu.SubstructCash(bundledata.bundlePrice);

		if (isBuySuccessfull)
		{
			foreach (StoreScriptableData item in storeScriptableDatas)
			{
				OnItemPurchased(item);
			}

			playerData.purchasedBundleIDList.Add (bundledata.id);
			bundledata.purchased = true;

			DataManager.instance.serverDataManager.PostPlayerData();
			DataManager.instance.serverDataManager.PostPlayerProfile();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds the item to the owned list for its category, unequips the previous item in that slot
	/// and equips this one. A character also processes its mask and jacket through this same method
	/// and swaps the hand texture. Every category ends with the item flagged unlocked, purchased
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

				OnItemPurchased(characterScriptableData.CharacterMask());
				OnItemPurchased(characterScriptableData.CharacterJacket());
				break;

			case StoreItemCategory.Grenade:
				playerData.purchasedGrenadeList.Add(item.ItemID);

				playerData.CurrentWeaponList()[(int)WeaponType.GRENADE].IsInUse = false;
				playerData.CurrentWeaponIDList[(int)WeaponType.GRENADE] = item.ItemID;
         
				playerData.CurrentWeaponList()[(int)WeaponType.GRENADE] = (GrenadeScriptableData)item;
				break;

			case StoreItemCategory.Gun:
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
	/// A pistol replaces the PISTOLS slot and any other gun the RIFLES slot; the displaced gun is
	/// flagged not in use, and a GunServerData snapshot of this gun's attachment ids is appended to
	/// purchasedGunList.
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
	/// Only records ownership in the list that matches the accessory category; nothing is equipped.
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

}
