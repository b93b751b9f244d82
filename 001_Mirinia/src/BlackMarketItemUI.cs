/*
 * Fills one black market row from a BlackMarketItem and its store data, and handles the row's buy
 * button. SetData must run before any click, because OnBuyButtonClick passes the cached item and
 * store data to the owning BlackMarketScreen. The screen's boolean answer then decides the row's
 * state. SetPurchased keeps exactly one of the purchased marker and the buy button visible.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;

public class BlackMarketItemUI : MonoBehaviour
{

    public Image itemIcon;
    public Text itemName;
    public Text specialName;
    public Text itemDescription;
    public Text buyPrice;
    public Image buyPriceTypeIcon;
    public Button buyButton;
    public GameObject purchased;
    StoreScriptableData storeScriptableData;
    [SerializeField]
    ObjectManager objectManager;


    BlackMarketItem blackMarketItem;
    BlackMarketScreen blackMarketScreen;

    public void SetData(BlackMarketItem blackMarketItem, StoreScriptableData storeScriptableData, BlackMarketScreen blackMarketScreen)
    {
        this.blackMarketScreen = blackMarketScreen;
        this.blackMarketItem = blackMarketItem;
        this.storeScriptableData = storeScriptableData;

        Sprite priceTypeIconSprite = null;

        // The icon is looked up by the store data's ItemName, while both text labels show
        // ItemDisplatName.
        itemIcon.sprite = objectManager.GetSprite(TypeOfList.StoreScrollableItems, storeScriptableData.ItemName);
        itemName.text = storeScriptableData.ItemDisplatName;
        specialName.text = storeScriptableData.ItemDisplatName;
        itemDescription.text = storeScriptableData.Description;
        // Appending an empty string turns the cost into text, e.g. 250 becomes "250".
        buyPrice.text = blackMarketItem.Cost + string.Empty;

        // Only Gold uses the gold icon; every other CostType falls to the cash icon.
        if (blackMarketItem.ValueType == CostType.Gold)
        {
            priceTypeIconSprite = objectManager.goldImg;
        }
        else
        {
            priceTypeIconSprite = objectManager.cashImg;
        }

        buyPriceTypeIcon.sprite = priceTypeIconSprite;

        // The row counts as bought when either the offer itself or the store data says so.
        SetPurchased(blackMarketItem.Purchased || storeScriptableData.IsPurchased);
    }

    public void OnBuyButtonClick()
    {
        // The screen's return value, not the click, decides whether the row flips to purchased.
        bool isItemPurchased = blackMarketScreen.OnBuyButtonClick(blackMarketItem, storeScriptableData);
        SetPurchased(isItemPurchased);
    }

    void SetPurchased(bool isPurchased)
    {
        if (isPurchased)
        {
            purchased.SetActive(true);
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            purchased.SetActive(false);
            buyButton.gameObject.SetActive(true);
        }
    }
}
