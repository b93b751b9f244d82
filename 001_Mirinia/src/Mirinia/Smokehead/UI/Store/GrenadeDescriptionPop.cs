/*
 * Extends the store popup for grenades: after the base class fills the shared item fields, each of
 * the damage, range and explosion time rows gets its maximum, base and current values.
 */
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Store
{
    public class GrenadeDescriptionPop : ItemDescriptionPopup
    {
        [SerializeField]
        private ItemFieldDetail damage;
        [SerializeField]
        private ItemFieldDetail range;
        [SerializeField]
        private ItemFieldDetail explositionTime;

        private void Init()
        {
        }

        public void SetData(GrenadeScriptableData data)
        {
            base.SetData(data);

            SetFieldValue(damage, data.MaxDamage, data.BaseDamage, data.Damage);
            SetFieldValue(range, data.MaxRange, data.BaseRange, data.Range);
            SetFieldValue(explositionTime, data.MaxExplosionTime, data.BaseExplosionTime, data.ExplosionTime);
        }

        /// <summary>
        /// Passes the smaller of base and current first, and plus is true when current is at least
        /// base. For example, base 4 and current 6 give (4, 6, true), while base 6 and current 4
        /// give (4, 6, false).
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
