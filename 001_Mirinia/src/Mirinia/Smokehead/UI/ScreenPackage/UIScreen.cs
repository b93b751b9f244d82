using Mirinia.Smokehead.UI.Screen;
using UnityEngine;

namespace Mirinia.Smokehead.UI.ScreenPackage
{
    /// <summary>
    /// A screen that the back button closes, showing again the screen it was opened from.
    /// </summary>
    public class UIScreen : ScreenBase
    {
        public GameObject previousScreen;

        public virtual void OnBackBtnClick()
        {
            gameObject.SetActive(false);
            if (previousScreen != null)
            {
                previousScreen.SetActive(true);
            }
        }
    }
}
