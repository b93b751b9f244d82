/*
 * Fills one in-app purchase row from a MarketItem and, when clicked, passes that item to
 * InAppPurchase, looking it up by the InApp tag if no reference was assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.UI.Screen;


namespace Mirinia.Smokehead.UI.Market
{
    public class MarketItemUI:MonoBehaviour
    {
        public Image imageIcon;
        public Text price;
        public Text value;
        public Image offerImage;
        public Text offerText;
        public Text newCost;

        [SerializeField]
        private ObjectManager objectManager;

        [SerializeField]
        private InAppPurchase inAppPurchase;

        public GameObject offGameObject;

        private MarketItem marketItem;

        public void SetData(MarketItem item)
        {
            marketItem = item;
            // Gold and cash rows use imageId as the sprite key and show the reward amount, so a
            // rewardValue of 500 gives "+500 Gold"; other rewards use "pack" plus imageId and show
            // the item description.
            if(item.rewardType == RewardType.Gold)
            {
                imageIcon.sprite = objectManager.GetSprite(TypeOfList.MarketItem, item.imageId);
                value.text = "+" + item.rewardValue + " Gold";
            }
            else if(item.rewardType == RewardType.Cash)
            {
                imageIcon.sprite = objectManager.GetSprite(TypeOfList.MarketItem, item.imageId);
                value.text = "+" + item.rewardValue + " Cash";
            }
            else
            {
                imageIcon.sprite = objectManager.GetSprite(TypeOfList.MarketItem,"pack" + item.imageId);
                value.text = item.itemDescription;
            }

           
            // A discounted row shows oldPrice in the price text and the current itemPrice in
            // newCost, with the offer badge turned on.
            if(!item.isOff)
            {
                price.text = "BUY $ " +item.itemPrice;
                offGameObject.SetActive(false);
            }
            else
            {
                offerText.text = item.offText;
                offGameObject.SetActive(true);
                price.text = "BUY $ " + item.oldPrice;
                newCost.text = "BUY $ " + item.itemPrice;
            }
        }

        /// <summary>
        /// Returns early when SetData has not stored an item yet, or when the tagged object has no
        /// InAppPurchase component.
        /// </summary>
        public void OnBuyClick()
        {
            if (marketItem == null)
                return;
            if (inAppPurchase == null)
            {
                inAppPurchase = GameObject.FindGameObjectWithTag("InApp").GetComponent<InAppPurchase>();
            }
            if (inAppPurchase == null)
                return;
            
            inAppPurchase.OnPurchaseClicked(marketItem);
        }
    }
}
