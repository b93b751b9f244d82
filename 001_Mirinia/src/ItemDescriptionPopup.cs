/*
 * Fills a store popup from a StoreScriptableData item. SetData writes the name, unlock level,
 * description and cost, picks the currency icon, and shows or hides the buy button, upgrade button
 * and cost display from the item's unlock and purchase flags. SetBuyBtnContent then sets the buy
 * button's label, sprites and enabled state for a given BuyBtnState and item category. SetData
 * leaves the label and sprites of unlocked items unchanged, and SetBuyBtnContent reads the item
 * SetData stored, so SetData comes first.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;

public class ItemDescriptionPopup : MonoBehaviour
{
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text unlockText;
    [SerializeField]
    private Text detailText;
    [SerializeField]
    private Text buyBtnText;
    [SerializeField]
    private Image buyBtnImg;
    [SerializeField]
    private Button buyBtn;
    [SerializeField]
    private Sprite buyImg;
    [SerializeField]
    private Sprite buyPressedImg;

    [SerializeField]
    private Sprite inUseImg;
    [SerializeField]
    private Sprite inUsePressedImg;

    [SerializeField]
    private GameObject costGameObject;
    [SerializeField]
    private Text costText;
    [SerializeField]
    private Image costimg;
    [SerializeField]
    private GameObject UpgradeBtn;
    /// <summary>
    /// Item last given to SetData; SetBuyBtnContent casts it to Accessories in the gun accessory
    /// case.
    /// </summary>
    private StoreScriptableData data;
    [SerializeField]
    private ObjectManager objectManager;

    /// <summary>
    /// One SpriteState is reused by every SetBuyBtnContent call; each case sets both the pressed
    /// and highlighted sprites before assigning it, so no value from a previous state carries over.
    /// </summary>
    private SpriteState spriteState = new SpriteState();

    public void SetData(StoreScriptableData data)
    {
        this.data = data;
        nameText.text = data.ItemDisplatName;
        unlockText.text = "Unlock at lev " + data.ItemLevelToUnlock;
        detailText.text = data.Description;
        // Concatenating with an empty string turns the cost into its text form.
        costText.text = data.Cost+string.Empty;
        // Only Cash and Gold pick an icon; any other cost type keeps whatever sprite costimg
        // already had.
        switch (data.ValueType)
        {
            case CostType.Cash:
                costimg.sprite = objectManager.cashImg;
                break;
            case CostType.Gold:
                costimg.sprite = objectManager.goldImg;
                break;
        }
        // There are three cases: locked, unlocked but not bought, and bought. A locked item shows
        // a disabled LOCKED button and hides both the upgrade button and the cost.
        if (!data.IsUnlock)
        {
            buyBtn.gameObject.SetActive(true);
            buyBtnImg.sprite = buyImg;
            // Disabling the Button component stops it reacting to clicks while the button itself
            // stays visible.
            buyBtn.enabled = false;
            buyBtnText.text = "LOCKED";
            UpgradeBtn.SetActive(false);
            costGameObject.SetActive(false);
        }
        else if (data.IsUnlock && !data.IsPurchased)
        {
            buyBtn.gameObject.SetActive(true);
            buyBtn.enabled = true;
            UpgradeBtn.SetActive(false);
            costGameObject.SetActive(true);
            
        }
        else if (data.IsPurchased)
        {
            buyBtn.gameObject.SetActive(true);
            // An item already in use cannot be chosen again, so its button is disabled; an owned
            // item that is not in use stays clickable.
            if (data.IsInUse)
            {
                buyBtn.enabled = false;
            }
            else
            {
                buyBtn.enabled = true;
            }
            UpgradeBtn.SetActive(true);
           
        }
    }

    public void SetBuyBtnContent(BuyBtnState state,StoreItemCategory itemCategory)
    {
        switch (state)
        {
            case BuyBtnState.Buy:
                buyBtnText.text = "BUY";
                buyBtnImg.sprite = buyImg;
                spriteState.pressedSprite = buyPressedImg;
                spriteState.highlightedSprite = buyPressedImg;
                buyBtn.spriteState = spriteState;
                buyBtn.enabled = true;
                costGameObject.SetActive(true);
                UpgradeBtn.SetActive(false);
                break;
            case BuyBtnState.Equiped:
                buyBtnText.text = "EQUIPE";
                buyBtnImg.sprite = inUseImg;
                spriteState.pressedSprite = inUsePressedImg;
                spriteState.highlightedSprite = inUsePressedImg;
                buyBtn.spriteState = spriteState;
                costGameObject.SetActive(false);
                buyBtn.enabled = true;
                if (itemCategory == StoreItemCategory.Gun || itemCategory == StoreItemCategory.Pistol)
                {
                    UpgradeBtn.SetActive(true);
                }
                else
                {
                    UpgradeBtn.SetActive(false);
                }
                break;
            case BuyBtnState.Inuse:
                buyBtnText.text = "INUSE";
                buyBtnImg.sprite = inUseImg;
                spriteState.pressedSprite = inUsePressedImg;
                spriteState.highlightedSprite = inUsePressedImg;
                buyBtn.spriteState = spriteState;
                buyBtn.enabled = false;
                costGameObject.SetActive(false);
                // Guns and pistols in use keep the upgrade button. For gun accessories, texture
                // and bullet types hide it while other accessory types show it.
                if (itemCategory == StoreItemCategory.Gun || itemCategory == StoreItemCategory.Pistol)
                {
                    UpgradeBtn.SetActive(true);
                }
                else if (itemCategory == StoreItemCategory.GunAccessories)
                {
                    if ((data as Accessories).GunAccessoriesCategory == GunAccessoriesCategory.Texture ||
                        (data as Accessories).GunAccessoriesCategory == GunAccessoriesCategory.Bullet)
                    {
                        UpgradeBtn.SetActive(false);
                    }
                    else
                    {
                        UpgradeBtn.SetActive(true);
                    }
                }
                else
                {
                    UpgradeBtn.SetActive(false);
                }
                break;
        }
    }
}
