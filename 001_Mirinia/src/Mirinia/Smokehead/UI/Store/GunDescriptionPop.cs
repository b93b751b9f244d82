/*
 * Extends the store popup for guns, filling seven stat rows from a GunScriptableData. One SetData
 * shows the gun's own stats. The other shows an accessory in the popup header and previews the
 * gun's stats as if that accessory were fitted, by finding the accessory the gun already has in
 * the same category and swapping its contribution out. SetFieldValue gives each row its maximum,
 * base and previewed value, ordered so the bar receives the lower number first.
 */
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Store
{
    public class GunDescriptionPop : ItemDescriptionPopup
    {
        /// <summary>
        /// Gun last passed to either SetData overload.
        /// </summary>
        public GunScriptableData gunData;

        [SerializeField]
        private ItemFieldDetail damage;
        [SerializeField]
        private ItemFieldDetail recoil;
        [SerializeField]
        private ItemFieldDetail mobility;
        [SerializeField]
        private ItemFieldDetail rof;
        [SerializeField]
        private ItemFieldDetail magazine;
        [SerializeField]
        private ItemFieldDetail range;
        [SerializeField]
        private ItemFieldDetail accuracy;
        [SerializeField]
        private ItemFieldDetail reloadTime;

        private void Init()
        {
        }

        /// <summary>
        /// Fills the header from the gun itself and each row from the gun's current stat values.
        /// </summary>
        public void SetData(GunScriptableData data)
        {
            gunData = data;
            base.SetData(data);

            SetFieldValue(damage, gunData.MaxDamage, gunData.BaseDamage, gunData.Damage);
            SetFieldValue(recoil, gunData.MaxRecoil, gunData.BaseRecoil, gunData.Recoil);
            SetFieldValue(mobility, gunData.MaxMobility, gunData.BaseMobility, gunData.Mobility);
            SetFieldValue(rof, gunData.MaxRateOfFire, gunData.BaseRateOfFire, gunData.RateOfFire);
            SetFieldValue(magazine, gunData.MaxMagazineCapacity, gunData.BaseMagazineCapacity, gunData.MagazineCapacity);
            SetFieldValue(range, gunData.MaxRange, gunData.BaseRange, gunData.Range);
            SetFieldValue(accuracy, gunData.MaxAccuracy, gunData.BaseAccuracy, gunData.Accuracy);
        }

        public void SetData(GunScriptableData data, Accessories accessories)
        {
            gunData = data;
            // The header (name, cost, lock and buy state) comes from the accessory, while the rows
            // below describe the gun.
            base.SetData(accessories);
            Accessories gunCurrentAccessorie = GetGunCurrentSameTypeAccessorie(data, accessories.GunAccessoriesCategory);
            // The gun's current values are treated as already including its fitted accessory, so a
            // different one in the same slot is previewed by removing the fitted one's bonus and
            // adding the new one's. For example, damage 40 with a fitted scope of 5 and a new
            // scope of 8 shows 40 - 5 + 8 = 43.
            if (gunCurrentAccessorie != null && gunCurrentAccessorie != accessories)
            {
                SetFieldValue(damage, data.MaxDamage, data.BaseDamage, (data.Damage - gunCurrentAccessorie.Damage) + accessories.Damage);
                SetFieldValue(recoil, data.MaxRecoil, data.BaseRecoil, (data.Recoil - gunCurrentAccessorie.Recoil) + accessories.Recoil);
                SetFieldValue(mobility, data.MaxMobility, data.BaseMobility, (data.Mobility - gunCurrentAccessorie.Mobility) + accessories.Mobility);
                SetFieldValue(rof, data.MaxRateOfFire, data.BaseRateOfFire, (data.RateOfFire - gunCurrentAccessorie.RateOfFire) + accessories.RateOfFire);
                SetFieldValue(magazine, data.MaxMagazineCapacity, data.BaseMagazineCapacity, (data.MagazineCapacity - gunCurrentAccessorie.MagazineCapacity) + accessories.MagazineCapacity);
                SetFieldValue(range, data.MaxRange, data.BaseRange, (data.Range - gunCurrentAccessorie.Range) + accessories.Range);
                SetFieldValue(accuracy, data.MaxAccuracy, data.BaseAccuracy, (data.Accuracy - gunCurrentAccessorie.Accuracy) + accessories.Accuracy);
            }
            else if (gunCurrentAccessorie != null && gunCurrentAccessorie == accessories)
            {
                SetFieldValue(damage, data.MaxDamage, data.BaseDamage, data.Damage);
                SetFieldValue(recoil, data.MaxRecoil, data.BaseRecoil, data.Recoil);
                SetFieldValue(mobility, data.MaxMobility, data.BaseMobility, data.Mobility);
                SetFieldValue(rof, data.MaxRateOfFire, data.BaseRateOfFire, data.RateOfFire);
                SetFieldValue(magazine, data.MaxMagazineCapacity, data.BaseMagazineCapacity, data.MagazineCapacity);
                SetFieldValue(range, data.MaxRange, data.BaseRange, data.Range);
                SetFieldValue(accuracy, data.MaxAccuracy, data.BaseAccuracy, data.Accuracy);
            }
            else if(gunCurrentAccessorie == null)
            {
                SetFieldValue(damage, data.MaxDamage, data.BaseDamage, data.Damage + accessories.Damage);
                SetFieldValue(recoil, data.MaxRecoil, data.BaseRecoil, data.Recoil + accessories.Recoil);
                SetFieldValue(mobility, data.MaxMobility, data.BaseMobility, data.Mobility + accessories.Mobility);
                SetFieldValue(rof, data.MaxRateOfFire, data.BaseRateOfFire, data.RateOfFire + accessories.RateOfFire);
                SetFieldValue(magazine, data.MaxMagazineCapacity, data.BaseMagazineCapacity, data.MagazineCapacity + accessories.MagazineCapacity);
                SetFieldValue(range, data.MaxRange, data.BaseRange, data.Range +accessories.Range);
                SetFieldValue(accuracy, data.MaxAccuracy, data.BaseAccuracy, data.Accuracy + accessories.Accuracy);
            }
        }

        /// <summary>
        /// Maps an accessory category to the gun's fitted accessory in that slot; any unlisted
        /// category gives null.
        /// </summary>
        private Accessories GetGunCurrentSameTypeAccessorie(GunScriptableData gun, GunAccessoriesCategory type)
        {
            switch (type)
            {
                case GunAccessoriesCategory.Bullet:
                    return gun.CurrentBullet();
                case GunAccessoriesCategory.Scope:
                    return gun.CurrentScope();
                case GunAccessoriesCategory.Silencer:
                    return gun.CurrentSilencer();
                case GunAccessoriesCategory.TacDevice:
                    return gun.CurrentTacticalDevice();
                case GunAccessoriesCategory.Texture:
                    return gun.CurrentTexture();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses the same ordering as the grenade popup: the lower of base and current goes first,
        /// and plus marks whether the value rose or stayed equal. Base 30 with current 25 calls
        /// SetItemData(25, 30, false).
        /// </summary>
        private void SetFieldValue(ItemFieldDetail field, float maxValue, float baseValue, float currentValue)
        {
            field.Init(maxValue, baseValue, currentValue);
            if (baseValue <= currentValue)
            {
                field.SetItemData(baseValue, currentValue, true);
            }
            else
            {
                field.SetItemData(currentValue, baseValue, false);
            }
        }
    }
}
