using UnityEngine;

namespace Mirinia.Smokehead.UI
{
    /// <summary>
    /// The profile scene's message popups, one per PopUpType, in the order of that enum.
    /// </summary>
    public class CurrencyPopupManager : MonoBehaviour
    {
        public GameObject[] popups;

        public void EnablePopup(PopUpType type)
        {
            popups[(int)type].SetActive(true);
        }
    }
}
