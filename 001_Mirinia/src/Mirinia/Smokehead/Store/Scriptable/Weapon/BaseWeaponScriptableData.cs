using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    /// <summary>
    /// A weapon of the loadout (gun, knife or grenade): its damage, its slot and the texture it wears.
    /// </summary>
    [Serializable]
    public class BaseWeaponScriptableData : StoreScriptableData
    {
        [SerializeField] protected int damage;
        [SerializeField] protected int baseDamage;
        [SerializeField] private int maxDamage;
        [SerializeField] private WeaponCategory weaponCategory;
        [SerializeField] private WeaponType weaponType;
        [SerializeField] private int totalKillByWeapon;

        public int Damage { get => damage; set => damage = value; }
        public int BaseDamage { get => baseDamage; set => baseDamage = value; }
        public int MaxDamage { get => maxDamage; set => maxDamage = value; }
        public WeaponCategory WeaponCategory { get => weaponCategory; set => weaponCategory = value; }
        public WeaponType WeaponType { get => weaponType; set => weaponType = value; }
        public int TotalKillByWeapon { get => totalKillByWeapon; set => totalKillByWeapon = value; }

        public virtual string HandPrefabPath()
        {
            return HAND_PATH + itemName;
        }

        public virtual string FullBodyPath()
        {
            return FULLBODY_PATH + itemName;
        }

        #region Texture
        [SerializeField]
        protected WeaponeTexture currentTexture;
        /// <summary>
        /// Lazily resolves the texture from its ID on first use and caches it; returns null if the
        /// ID matches nothing.
        /// </summary>
        public WeaponeTexture CurrentTexture()
        {
            if (currentTexture == null)
            {
                currentTexture = DataManager.instance.GetWeaponTextureData(currentTextureID);
            }
            return currentTexture;
        }

        [SerializeField]
        protected string currentTextureID;
        public string CurrentTextureID
        {
            get
            {
                return currentTextureID;
            }
            // Setting the ID also marks the texture as purchased and in use, but does not apply its
            // stat deltas; SetData or AddAccessories does that.
            set
            {
                currentTextureID = value;
                currentTexture = DataManager.instance.GetWeaponTextureData(currentTextureID);
                if (currentTexture != null)
                {
                    currentTexture.IsInUse = true;
                    currentTexture.IsPurchased = true;
                }
            }
        }

        [SerializeField]
        private string[] textureListID;
        public string[] AvilableTextures
        {
            get
            {
                return textureListID;
            }
            set
            {
                textureListID = value;
            }
        }
        #endregion
    }
}
