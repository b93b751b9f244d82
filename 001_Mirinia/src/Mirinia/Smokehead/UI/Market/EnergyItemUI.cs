/*
 * Shows one energy pack's icon, price and description from a MarketItem and passes a buy click
 * back to the PlayerEnergyScreen that set it up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Market
{
    public class EnergyItemUI : MonoBehaviour
    {
        public Image imageIcon;
        public Text value;
        public Text info;
        [SerializeField]
        private ObjectManager objectManager;
        public PlayerEnergyScreen playerEnergyScreen;
        private MarketItem item;

        public void SetData(MarketItem item, PlayerEnergyScreen playerEnergyScreen)
        {
            this.item = item;
            this.playerEnergyScreen = playerEnergyScreen;
            // The sprite key is "pack" followed by imageId, the same key MarketItemUI uses for
            // rewards that are neither gold nor cash.
            imageIcon.sprite = objectManager.GetSprite(TypeOfList.MarketItem, "pack" + item.imageId);
            value.text = item.itemPrice.ToString();
            info.text = item.itemDescription;
        }

        public void OnBuyButtonClick()
        {
            playerEnergyScreen.OnBuyButtonClick(item);
        }
    }
}
