using System.Collections.Generic;
using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// The ranks in order, each with the experience it takes to go past it.
    /// </summary>
    public class RankListData : ScriptableObject
    {
        public List<RankData> rankList = new List<RankData>();

        /// <summary>
        /// The rank with that id; past the last rank, the last.
        /// </summary>
        public RankData CurrentRank(int rank)
        {
            RankData found = rankList.Find(r => r.id == rank);
            return found ?? rankList[rankList.Count - 1];
        }
    }
}
