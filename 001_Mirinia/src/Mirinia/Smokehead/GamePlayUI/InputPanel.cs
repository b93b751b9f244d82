/*
 * Holds the in-game crosshair and the ammo, health and armour labels set in the Inspector, and
 * hands them out through read-only properties, so other code can update them but cannot swap the
 * references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class InputPanel : PanelBase
    {
        #region INSPECTOR VAR'S
        
        [SerializeField]
        private CrossHair crossHair;

        [SerializeField]
        private Text ammoText;

        [SerializeField]
        private Text healthText;

        [SerializeField]
        private Text armorText;
        #endregion INSPECTOR VAR'S

        #region PUBLIC PROPERTIES
        
        public CrossHair CrossHair
        {
            get
            {
                return crossHair;
            }
        }

        public Text AmmoText
        {
            get
            {
                return ammoText;
            }
        }

        public Text HealthText
        {
            get
            {
                return healthText;
            }
        }

        public Text ArmorText
        {
            get
            {
                return armorText;
            }
        }

        #endregion //PUBLIC PROPERTIES
    }
}
