using Mirinia.Smokehead.Store.Scriptable;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Store
{
    /// <summary>
    /// Popup for a character, jacket or mask: the item's text and buttons, its health, and how much
    /// damage it takes off each body part and weapon.
    /// </summary>
    public class CharacterDescriptionPop : ItemDescriptionPopup
    {
        private const float MAX_HEALTH = 200f;
        private const float MAX_RESISTANCE = 100f;

        [SerializeField]
        private ItemFieldDetail health;
        [SerializeField]
        private ItemFieldDetail headResistance;
        [SerializeField]
        private ItemFieldDetail torsoResistance;
        [SerializeField]
        private ItemFieldDetail handResistance;
        [SerializeField]
        private ItemFieldDetail legResistance;
        [SerializeField]
        private ItemFieldDetail grenadeResistance;
        [SerializeField]
        private ItemFieldDetail knifeResistance;

        public void SetData(ArmourScriptableData data)
        {
            base.SetData(data);

            SetFieldValue(health, MAX_HEALTH, data.Health);
            SetFieldValue(headResistance, MAX_RESISTANCE, data.HeadDamageResistancePercentage);
            SetFieldValue(torsoResistance, MAX_RESISTANCE, data.TorsoDamageResistancePercentage);
            SetFieldValue(handResistance, MAX_RESISTANCE, data.HandDamageResistancePercentage);
            SetFieldValue(legResistance, MAX_RESISTANCE, data.LegDamageResistancePercentage);
            SetFieldValue(grenadeResistance, MAX_RESISTANCE, data.GrenadeDamageResistancePercentage);
            SetFieldValue(knifeResistance, MAX_RESISTANCE, data.KnifeDamageResistancePercentage);
        }

        /// <summary>
        /// Armour has no base to compare with: the bar shows the value itself.
        /// </summary>
        private void SetFieldValue(ItemFieldDetail field, float maxValue, float value)
        {
            field.Init(maxValue, value, value);
            field.SetItemData(value, value, true);
        }
    }
}
