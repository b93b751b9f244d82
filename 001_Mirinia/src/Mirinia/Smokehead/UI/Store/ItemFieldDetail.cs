using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Store
{
    public class ItemFieldDetail : MonoBehaviour
    {
        [SerializeField]
        private Text baseValueText;
        [SerializeField]
        private Text totalValueText;
        [SerializeField]
        private CustomeBar bar;

        /// <summary>
        /// The bar is scaled to the maximum. The left label shows the current value and the right
        /// label shows the maximum, despite the field names.
        /// </summary>
        public void Init(float exactValueSliderMaxValue, float baseValue, float currentValue)
        {
            bar.Init(exactValueSliderMaxValue);
            baseValueText.text = currentValue+string.Empty;
            totalValueText.text = exactValueSliderMaxValue + string.Empty;
        }

         /// <summary>
         /// These float parameters hide the Text fields of the same names and are passed straight
         /// to the bar.
         /// </summary>
         public void SetItemData(float baseValueText,float totalValueText,bool plus)
        {
            bar.SetDataCurrentData(baseValueText, totalValueText, plus);
        }
    }
}
