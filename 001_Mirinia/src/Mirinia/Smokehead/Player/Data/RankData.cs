/*
 * A serializable record of one rank: its id, name, sprite, required experience, energy cost per
 * match, and reward type and amount.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    [Serializable]
    public class RankData
    {
        /// <summary>
        /// Ids start at 1 by default, and energyRequiredToPlay also defaults to 1.
        /// </summary>
        public int id = 1;
        public string rankName;
        public string serverUrl; //For API

        public Sprite image;
        public int expRequired = default;
        public int energyRequiredToPlay = 1;
        public RewardType rewardType = default;
        public int rewardAmount = default;

    }
}
