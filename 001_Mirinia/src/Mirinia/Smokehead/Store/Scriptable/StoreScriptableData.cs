/*
 * Holds the catalogue fields that every store item shares: its identity, unlock level, price and
 * currency, category, and the purchased and in-use flags. Subclasses add their own fields and
 * override StoreObjPath. The item name, not the ID, builds the Resources paths: StoreObjPath here,
 * and the hand, full-body, character and hand-texture paths in subclasses.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable
{
    /// <summary>
    /// One item of the store catalogue. The server's catalogue JSON is parsed straight into it, so
    /// every value has a public setter.
    /// </summary>
    [Serializable]
    public class StoreScriptableData : ScriptableObject
    {
        /// <summary>
        /// Roots shared by weapon subclasses: BaseWeaponScriptableData appends the item name, and
        /// GrenadeScriptableData inserts its grenade folder first.
        /// </summary>
        protected const string HAND_PATH = "Prefabs/PlayerHandsPrefab/";
        protected const string FULLBODY_PATH = "Prefabs/FullBodyWeaponPrefabs/";

        [SerializeField] private string itemID;
        /// <summary>
        /// Protected so that subclasses can build their paths from it; an item named AK gives
        /// Prefabs/UIPrefabs/AK from StoreObjPath.
        /// </summary>
        [SerializeField] protected string itemName;
        [SerializeField] private string itemDisplayName;
        [SerializeField] private int itemLevelToUnlock;
        [SerializeField] private string description;
        [SerializeField] private bool isUnlock;
        [SerializeField] private CostType valueType;
        [SerializeField] private StoreItemCategory itemCategory;
        [SerializeField] private int cost;
        [SerializeField] private bool isInUse;
        [SerializeField] private bool isPurchased;

        public string ItemID { get => itemID; set => itemID = value; }
        public string ItemName { get => itemName; set => itemName = value; }
        public string ItemDisplatName { get => itemDisplayName; set => itemDisplayName = value; }
        public int ItemLevelToUnlock { get => itemLevelToUnlock; set => itemLevelToUnlock = value; }
        public string Description { get => description; set => description = value; }
        public bool IsUnlock { get => isUnlock; set => isUnlock = value; }
        public CostType ValueType { get => valueType; set => valueType = value; }
        public StoreItemCategory ItemCategory { get => itemCategory; set => itemCategory = value; }
        public int Cost { get => cost; set => cost = value; }
        public bool IsInUse { get => isInUse; set => isInUse = value; }
        public bool IsPurchased { get => isPurchased; set => isPurchased = value; }

        /// <summary>
        /// The Resources path of the item's model in the store.
        /// </summary>
        public virtual string StoreObjPath()
        {
            return "Prefabs/UIPrefabs/" + itemName;
        }
    }
}
