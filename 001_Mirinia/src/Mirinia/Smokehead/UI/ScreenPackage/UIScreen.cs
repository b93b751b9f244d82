using Mirinia.Smokehead.UI.Screen;

namespace Mirinia.Smokehead.UI.ScreenPackage
{
    /// <summary>
    /// A screen that the back button closes.
    /// </summary>
    public class UIScreen : ScreenBase
    {
        public virtual void OnBackBtnClick()
        {
            gameObject.SetActive(false);
        }
    }
}
