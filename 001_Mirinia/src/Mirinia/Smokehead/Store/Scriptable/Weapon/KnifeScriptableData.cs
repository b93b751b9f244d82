/*
 * Knife store data that adds a knife double-kill counter and a fire time to the shared weapon
 * data, and builds its prefab paths from itemName.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    [Serializable]
    public class KnifeScriptableData : BaseWeaponScriptableData
    {
        //KnifePath For SoreScriptable
        private const string HAND_KNIFE_PATH = "KnifePrefabs/";
        private const string FULLBODY_KNIFE_PATH = "Knife_FullBody/";

        [SerializeField]
        private int doubleKillWithKnife;
        public int DoubleKillWithKnife { get => doubleKillWithKnife; set => doubleKillWithKnife = value; }

        [SerializeField]
        private float fireTime;
        public float FireTime { get => fireTime; set => fireTime = value; }

        /// <summary>
        /// Resets only damage, taking the value from the BaseDamage property.
        /// </summary>
        public void SetBaseData()
        {
            damage = BaseDamage;
        }

        /// <summary>
        /// For example, itemName Blade gives Prefabs/PlayerHandsPrefab/KnifePrefabs/Blade.
        /// </summary>
        public override string HandPrefabPath()
        {
            return "Prefabs/PlayerHandsPrefab/" + HAND_KNIFE_PATH + itemName;
        }

        public override string FullBodyPath()
        {
            return "Prefabs/FullBodyWeaponPrefabs/" + FULLBODY_KNIFE_PATH + itemName;
        }
    }
}
