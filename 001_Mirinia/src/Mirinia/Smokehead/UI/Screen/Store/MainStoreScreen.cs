using Mirinia.Smokehead.UI.ScreenPackage;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Screen.Store
{
    /// <summary>
    /// Store hub that opens the weapon, character and outfit sections, showing an interstitial ad
    /// each time.
    /// </summary>
    public class MainStoreScreen : UIScreen
    {

        #region VARIABLES

        /// <summary>
        /// Weapon Screen, which will swip when press on next or previous button
        /// </summary>
        [SerializeField] private GameObject weaponScreen;

        /// <summary>
        /// Character Screen, which will swip when press on next or previous button
        /// </summary>
        [SerializeField] private GameObject characterScreen;

        /// <summary>
        /// Outfit Screen, which will swip when press on next or previous button
        /// </summary>
        [SerializeField] private GameObject outfitScreen;

        public AdsShowManager adShowManager;
        #endregion

        #region PRIVATE_FUNCTION
        /// <summary>
        /// Base OnEnable is not called here. The back handler is removed in OnDisable, so it is
        /// active only while the hub is open.
        /// </summary>
        protected override void OnEnable()
        {
            TopMenu.OnBackPress += OnBackBtnClick;
        }

        private void OnDisable()
        {
            TopMenu.OnBackPress -= OnBackBtnClick;
        }
        #endregion

        #region PUBLIC_FUNCTION

        /// <summary>
        /// Character Button Cliked
        /// </summary>
        public void OnCharacterBtnClick()
        {
            OnBtnClick(characterScreen);
            adShowManager.ShowInterstital();
        }

        /// <summary>
        /// Weapons Button Cliked
        /// </summary>
        public void OnWeaponsBtnClick()
        {
            OnBtnClick(weaponScreen);
            adShowManager.ShowInterstital();
        }

        /// <summary>
        /// Outfit Button Cliked
        /// </summary>
        public void OnOutfitBtnClick()
        {
            OnBtnClick(outfitScreen);
            adShowManager.ShowInterstital();
        }

        /// <summary>
        /// The section is enabled before the hub is disabled. The hub's OnDisable then removes its
        /// back handler, and the section's handler takes over.
        /// </summary>
        private void OnBtnClick(GameObject screenToEnable)
        {
            screenToEnable.SetActive(true);
            gameObject.SetActive(false);

        }

        /// <summary>
        /// When user BackBtn cliked, Disable current Screen
        /// </summary>
        public override void OnBackBtnClick()
        {
            ScreenManager.instance.SetScreen(ScreenPanel.HOME_SCREEN, MarketType.NON);


        }
        #endregion

    }
}
