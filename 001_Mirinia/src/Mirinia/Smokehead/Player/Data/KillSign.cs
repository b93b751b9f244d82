/*
 * Plain data for countries and kill signs, with an asset that holds a list of kill signs and looks
 * one up by its position in the list.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Mirinia.Smokehead.Player.Data
{
    [System.Serializable]
    public class Country
    {
        public int id;
        public string countryName;
        public string spritePath;
    }

    [System.Serializable]
    public class KillSign
    {
        public string name;
        public int id;
        public string description;
        public bool isLocked;
        public int unlockCondition;
    }

    public class KillSignData : ScriptableObject
    {
        public List<KillSign> killSignList;

        /// <summary>
        /// The argument is used as a list index, not matched against KillSign.id, and an index
        /// outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        public KillSign GetKillSign(int kilSignID)
        {
            return killSignList[kilSignID];
        }
    }
}
