/*
 * Market page for one currency, chosen by the serialized rewardType: Gold loads the gold list, and
 * any other value loads the cash list. Awake binds each offer to the UI row at the same index.
 * OnEnable sends an analytics event naming the previous screen, and ShowRewradVideoAd plays a
 * reward ad selected by a number from a button.
 */
using System.Collections.Generic;
using Mirinia.Smokehead.UI.Screen;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Market
{
    public class MarketItemList : ScreenBase
    {
        [SerializeField]
        private RewardType rewardType;
        public MarketItem[] marketItem;
        public MarketItemUI[] marketItemUI;
        public AdsShowManager adsShowManager;

        protected override void Awake()
        {
            base.Awake();
            if (rewardType == RewardType.Gold)
                marketItem = DataManager.instance.goldMarketItemDataList.itemList;
            else
                marketItem = DataManager.instance.cashMarketItemDataList.itemList;

            // Loops over the offers, so marketItemUI must have at least as many rows as there are
            // offers; any extra rows are left untouched.
            for (int i = 0; i < marketItem.Length; i++)
            {
                marketItemUI[i].SetData(marketItem[i]);
            }
        }

        protected override void OnEnable()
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

        //Used for Reward Ad Video Button
        public void ShowRewradVideoAd(int type)
        {
            // 0 selects gold, 1 cash and 2 energy; any other value does nothing.
            switch (type)
            {
                case 0:
                    adsShowManager.ShowRewardVideoAd(RewardType.Gold);
                    break;

                case 1:
                    adsShowManager.ShowRewardVideoAd(RewardType.Cash);
                    break;

                case 2:
                    adsShowManager.ShowRewardVideoAd(RewardType.Energy);
                    break;
            }
        }
    }
}
