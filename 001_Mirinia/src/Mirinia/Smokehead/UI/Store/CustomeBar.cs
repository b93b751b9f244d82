/*
 * Shows a stat as two sliders on one scale. Init sets both maximums. SetDataCurrentData sets the
 * exact value and the second value, and gives the second slider a plus or minus sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.UI.Store
{
    public class CustomeBar : MonoBehaviour
    {
        [SerializeField]
        Slider exactValueSlider;

        [SerializeField]
        Slider plusValueSlider;

        [SerializeField]
        Image plusSliderImg;

        [SerializeField]
        Sprite plusImg, minusImg;

        public void Init(float exactValueSliderMaxValue)
        {
            // A shared maximum puts both fills on one scale, so the two values can be compared
            // directly.
            exactValueSlider.maxValue = exactValueSliderMaxValue;
            plusValueSlider.maxValue = exactValueSliderMaxValue;
        }

        public void SetDataCurrentData(float exactValueSliderValue, float othersSliderValue, bool plus)
        {
            exactValueSlider.value = exactValueSliderValue;
            plusValueSlider.value = othersSliderValue;
            if (plus)
            {
                plusSliderImg.sprite = plusImg;
            }
            else
            {
                plusSliderImg.sprite = minusImg;
            }
        }
    }
}
