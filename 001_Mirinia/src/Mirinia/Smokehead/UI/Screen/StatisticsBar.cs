using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Screen
{
    /// <summary>
    /// One row of the statistics screen: its number, what it counts and the value.
    /// </summary>
    public class StatisticsBar : MonoBehaviour
    {
        public Text noText;
        public Text labelText;
        public Text valueText;

        public void SetDeta(string no, string label, string value)
        {
            noText.text = no;
            labelText.text = label;
            valueText.text = value;
        }
    }
}
