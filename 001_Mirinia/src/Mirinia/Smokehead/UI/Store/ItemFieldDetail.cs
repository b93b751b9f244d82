/*
 * Drives one stat row: Init sizes the bar to the maximum and writes the current value and the
 * maximum as text, and SetItemData hands the lower and higher values and the rise flag to the bar.
 */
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

        public void Init(float exactValueSliderMaxValue, float baseValue, float currentValue)
        {
            bar.Init(exactValueSliderMaxValue);
            baseValueText.text = currentValue+string.Empty;
            totalValueText.text = exactValueSliderMaxValue + string.Empty;
        }

         public void SetItemData(float baseValue,float totalValue,bool plus)
        {
            bar.SetDataCurrentData(baseValue, totalValue, plus);
        }
    }
}
