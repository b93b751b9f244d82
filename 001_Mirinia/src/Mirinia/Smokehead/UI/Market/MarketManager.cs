/*
 * Keeps the market's five tab toggles in step with the active market type and routes tab presses.
 * ActivatePopup opens the gold, cash or energy market screen through ScreenManager for a toggle
 * that is on and numbered 0 to 2, and it passes every toggle to PopupManager. While enabled, the
 * manager listens to TopMenu.OnBackPress to return to the home screen; on disable it stops
 * listening and turns every toggle off.
 */
using UnityEngine;
using Mirinia.Smokehead.UI.Screen;

namespace Mirinia.Smokehead.UI.Market
{
    public class MarketManager : MonoBehaviour
    {
        public CustomToogle goldButton;
        public CustomToogle cashButton;
        public CustomToogle energyButton;
        public CustomToogle blackMarketButton;
        public CustomToogle bundleButton;

        public PopupManager popUpManager;

        /// <summary>
        /// The black market and bundle toggles, like any buttonNo outside 0 to 2, skip SetScreen
        /// and reach only popUpManager.Activate, which also runs for toggles being switched off.
        /// </summary>
        public void ActivatePopup(CustomToogle customToggle)
        {
            if (customToggle.isOn)
            {
                switch (customToggle.buttonNo)
                {
                    case 0:
                        ScreenManager.instance.SetScreen(ScreenPanel.MARKET_SCREEN, MarketType.GOLD);
                        break;

                    case 1:
                        ScreenManager.instance.SetScreen(ScreenPanel.MARKET_SCREEN, MarketType.CASH);
                        break;

                    case 2:
                        ScreenManager.instance.SetScreen(ScreenPanel.MARKET_SCREEN, MarketType.ENERGY);
                        break;
                }
            }
            popUpManager.Activate(customToggle);
        }

        /// <summary>
        /// Subscribing on enable and unsubscribing on disable stops the static event from calling
        /// into a disabled or destroyed manager.
        /// </summary>
        private void OnEnable()
        {
            TopMenu.OnBackPress += OnBackPress;
        }

        private void OnDisable()
        {
            TopMenu.OnBackPress -= OnBackPress;

            goldButton.isOn = false;
            cashButton.isOn = false;
            energyButton.isOn = false;
            blackMarketButton.isOn = false;
            bundleButton.isOn = false;
        }

        private void OnBackPress()
        {
            ScreenManager.instance.GoOnHomeScreen();
        }

        /// <summary>
        /// Turns on the toggle for marketType and turns the other four off; a value outside the
        /// five cases leaves every toggle unchanged.
        /// </summary>
        public void SetMarketType(MarketType marketType)
        {
            switch (marketType)
            {
                case MarketType.GOLD:
                    goldButton.isOn = true;
                    cashButton.isOn = false;
                    energyButton.isOn = false;
                    blackMarketButton.isOn = false;
                    bundleButton.isOn = false;
                    break;
                case MarketType.CASH:
                    cashButton.isOn = true;
                    goldButton.isOn = false;
                    energyButton.isOn = false;
                    blackMarketButton.isOn = false;
                    bundleButton.isOn = false;
                    break;
                case MarketType.ENERGY:
                    energyButton.isOn = true;
                    goldButton.isOn = false;
                    cashButton.isOn = false;
                    blackMarketButton.isOn = false;
                    bundleButton.isOn = false;
                    break;
                case MarketType.BLACKMARKET:
                    blackMarketButton.isOn = true;
                    goldButton.isOn = false;
                    cashButton.isOn = false;
                    energyButton.isOn = false;
                    bundleButton.isOn = false;
                    break;
                case MarketType.BUNDLES:
                    bundleButton.isOn = true;
                    goldButton.isOn = false;
                    cashButton.isOn = false;
                    energyButton.isOn = false;
                    blackMarketButton.isOn = false;
                    break;
            }
        }


  
    }
}
