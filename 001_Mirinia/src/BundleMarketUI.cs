/*
 * Displays one bundle offer and passes its purchase to the owning BundleMarketScreen. SetData
 * fills the icon, name, contents list and prices from the BundleData and its resolved items.
 * SetItemState picks the locked, purchased or buyable state, both after setup and after a
 * successful buy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Player.Data;

public class BundleMarketUI : MonoBehaviour
{

    public Image itemIcon;

    public Text itemName;
    public Text specialName;
    public Text itemDescription;

    public Text buyPrice;
    public Text oldPrice;
    public Text unLockAtLevel;

    public Image buyPriceTypeIcon;

    public Button buyButton;

    public GameObject purchased;
    public GameObject Locked;

    public List<StoreScriptableData> storeScriptableDatas;
    private BundleData bundledata;

    [SerializeField]
    private ObjectManager objectManager;
    [SerializeField]
    private PlayerProfile playerProfile;
    [SerializeField]
    private PlayerData playerData;


    BundleMarketScreen bundleMarketScreen;

	public void SetData(BundleData bundledata, List<StoreScriptableData> storeScriptableDatas ,BundleMarketScreen bundleMarketScreen)
    {
        this.bundledata = bundledata;
        this.storeScriptableDatas = storeScriptableDatas;
        this.bundleMarketScreen = bundleMarketScreen;
        Sprite buyType = null;

        itemIcon.sprite = objectManager.GetSprite(TypeOfList.BundleItem, bundledata.id);
        itemName.text = bundledata.name;

        specialName.text = bundledata.name;
        // Each item name is followed by a newline and a plus, so for items named A and B the text
        // becomes "+A\n+B\n+", ending with a lone plus.
        itemDescription.text = "+";
        foreach (StoreScriptableData item in storeScriptableDatas)
        {
            itemDescription.text += item.name + "\n+" ;
        }

        oldPrice.text = bundledata.originaleValue;

        // Concatenating string.Empty turns the numeric price into text.
        buyPrice.text = bundledata.bundlePrice + string.Empty;

        if (bundledata.costType == CostType.Gold)
        {
            buyType = objectManager.goldImg;
        }
        else
        {
            buyType = objectManager.cashImg;
        }

        buyPriceTypeIcon.sprite = buyType;

        SetItemState(bundledata);
    }


    public void OnBuyButtonClick()
    {
        bool isBuySuccessfull = bundleMarketScreen.OnBuyButtonClick(bundledata, storeScriptableDatas);

		if (isBuySuccessfull)
		{
			SetItemState(bundledata);
		}
    }

    /// <summary>
    /// The level lock takes priority: a bundle above the player's CurrentRank shows Locked with the
    /// buy button visible even if it was bought, so levelToUnlock 10 at rank 7 shows "Unlock At
    /// Level 10". Otherwise the bundle counts as owned when its own purchased flag is set or
    /// playerData lists its id, and the buy button is hidden.
    /// </summary>
    public void SetItemState(BundleData bundledata)
    {  
       if( bundledata.levelToUnlock> playerProfile.CurrentRank)
        {
            Locked.SetActive(true);
            unLockAtLevel.text = "Unlock At Level " + bundledata.levelToUnlock;
            purchased.SetActive(false);
            buyButton.gameObject.SetActive(true);

        } 
       else if(bundledata.purchased || playerData.IsBundleItemPurchased(bundledata.id))
       {
            Locked.SetActive(false);
            purchased.SetActive(true);
            buyButton.gameObject.SetActive(false);

        }

       else
       {
            Locked.SetActive(false);
            purchased.SetActive(false);
            buyButton.gameObject.SetActive(true);

        }

    }
}
