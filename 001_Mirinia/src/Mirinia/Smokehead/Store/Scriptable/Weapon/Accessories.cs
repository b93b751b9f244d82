/*
 * Store item that modifies a gun. It records its accessory category and kind, and carries signed
 * stat deltas that the gun data adds when the item is equipped and subtracts when it is removed.
 * Its virtual path methods give prefab locations and are overridden by subclasses.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    [Serializable]
    public class Accessories : StoreScriptableData
    {
        [SerializeField]
        private GunAccessoriesCategory accessoriesType;
        public GunAccessoriesCategory GunAccessoriesCategory { get => accessoriesType; set => accessoriesType = value; }

        [SerializeField]
        private GunAccessories accessorie;
        public GunAccessories GunAccessories { get => accessorie; set => accessorie = value; }

        /// <summary>
        /// These are deltas, not absolute stats: a recoil of -2 lowers the gun's live recoil by 2
        /// when applied.
        /// </summary>
        [SerializeField] private int accuracy;
        [SerializeField] private int recoil;
        [SerializeField] private int range;
        [SerializeField] private int damage;
        [SerializeField] private int rateOfFire;
        [SerializeField] private int reloadSpeed;
        [SerializeField] private int magazineCapacity;
        [SerializeField] private int mobility;

        /// <summary>
        /// These fields are private and lack SerializeField, so Unity does not save these counters;
        /// they hold only in-memory values.
        /// </summary>
        private int headShotKill;
        private int totalKill;

        public int Accuracy { get => accuracy; set => accuracy = value; }
        public int Recoil { get => recoil; set => recoil = value; }
        public int Damage { get => damage; set => damage = value; }
        public int RateOfFire { get => rateOfFire; set => rateOfFire = value; }
        public int Range { get => range; set => range = value; }
        public int ReloadSpeed { get => reloadSpeed; set => reloadSpeed = value; }
        public int MagazineCapacity { get => magazineCapacity; set => magazineCapacity = value; }
        public int Mobility { get => mobility; set => mobility = value; }

        public int HeadShotKill { get => headShotKill; set => headShotKill = value; }
        public int TotalKill { get => totalKill; set => totalKill = value; }
        /// <summary>
        /// The base versions return the HAND_PATH and FULLBODY_PATH constants unchanged, while
        /// subclasses append itemName to their own folders.
        /// </summary>
        public virtual string HandPrefabPath()
        {
            return HAND_PATH;
        }
        public virtual string FullBodyPath()
        {
            return FULLBODY_PATH;
        }
    }
  
}
