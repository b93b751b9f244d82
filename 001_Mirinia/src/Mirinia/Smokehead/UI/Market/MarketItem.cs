/*
 * Serializable description of one market offer: price strings for display, the reward kind and
 * amount, and an optional discount text with the old price.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Market
{
    [Serializable]
    public class MarketItem
    {
        public string itemId;
        public string imageId;
        public string itemPrice;
        public string itemDescription;
        public RewardType rewardType;
        public int rewardValue;
        public bool isOff;
        public string offText;
        public string oldPrice;
    }
}
