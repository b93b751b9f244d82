using System;
using Mirinia.Smokehead.Player.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Screen
{
    /// <summary>
    /// The bar over the profile scene's screens: the player's gold, cash and energy, the back button
    /// (and the device's), and paying from the player's gold or cash.
    /// </summary>
    public class TopMenu : MonoBehaviour
    {
        public static event Action OnBackPress;

        public ScreenType previousScreen;
        public EnergyManager energyManger;
        public CurrencyPopupManager currencyPopupManager;
        public Text goldText;
        public Text cashText;
        public Text energyText;
        public Text energyTimerText;

        PlayerProfile PlayerProfile
        {
            get
            {
                return DataManager.instance.playerProfile;
            }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButtonClick();
            }
            goldText.text = string.Empty + PlayerProfile.Gold;
            cashText.text = string.Empty + PlayerProfile.Cash;
            energyText.text = string.Empty + energyManger.energyCount;
            energyTimerText.text = energyManger.TimerCountDown;
        }

        /// <summary>
        /// The back button, on screen or on the device.
        /// </summary>
        public void OnBackButtonClick()
        {
            if (OnBackPress != null)
            {
                OnBackPress();
            }
        }

        /// <summary>
        /// Pays from the player's gold; with too little gold nothing changes and the gold popup shows.
        /// </summary>
        public bool SubstructGold(int amount)
        {
            if (PlayerProfile.Gold < amount)
            {
                currencyPopupManager.EnablePopup(PopUpType.GOLD);
                return false;
            }
            PlayerProfile.Gold -= amount;
            return true;
        }

        /// <summary>
        /// Pays from the player's cash; with too little cash nothing changes and the cash popup shows.
        /// </summary>
        public bool SubstructCash(int amount)
        {
            if (PlayerProfile.Cash < amount)
            {
                currencyPopupManager.EnablePopup(PopUpType.CASH);
                return false;
            }
            PlayerProfile.Cash -= amount;
            return true;
        }

        public int GetCurrentEnergyRequiredToPlayMatch()
        {
            return energyManger.energyRequiredToPlay;
        }
    }
}
