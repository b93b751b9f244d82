using Mirinia.Smokehead.UI.Market;
using UnityEngine;

namespace Mirinia.Smokehead.UI
{
    /// <summary>
    /// Shows one of the profile scene's panels (home, profile, market, store, settings) at a time.
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        public static ScreenManager instance;

        /// <summary>
        /// One panel per ScreenPanel, in the order of that enum.
        /// </summary>
        public GameObject[] panels;
        public MarketManager marketManager;

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Shows the panel and hides the others; the market opens on the given tab.
        /// </summary>
        public void SetScreen(ScreenPanel panel, MarketType marketType)
        {
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].SetActive(i == (int)panel);
            }
            if (panel == ScreenPanel.MARKET_SCREEN)
            {
                marketManager.SetMarketType(marketType);
            }
        }

        public void GoOnHomeScreen()
        {
            SetScreen(ScreenPanel.HOME_SCREEN, MarketType.NON);
        }
    }
}
