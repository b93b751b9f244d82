/*
 * Builds the accessory customization view for one gun and passes the user's choices on to
 * purchases and to the gun preview. Init must run first to fetch the DataManager and size each
 * pooled list. SetScrollLists or ResetScreen then fills every category from the gun's data, hides
 * the tab of any empty category, subscribes to item selection and opens the muzzle tab. A selected
 * item is stored in the static currentSelectedItem and shown on weaponScreen's preview, and the
 * unlock and remove buttons act on that stored item. Going back or disabling the screen clears the
 * selection, makes the muzzle list the visible one again and unsubscribes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Mirinia.Smokehead.UI.ScreenPackage;
using Mirinia.Smokehead.UI.Store;
using Mirinia.Smokehead.Store.Items;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;

namespace Mirinia.Smokehead.UI.Screen.Store
{
    /// <summary>
    /// Screen for customizing the chosen gun. It fills one pooled list per accessory category and
    /// drives buying, equipping, removing and the preview. btns hold one tab per GunAccessoriesCategory,
    /// in the order of that enum.
    /// </summary>
    public class WeaponeCoustomizationScreen : UIScreen
    {
        /// <summary>
        /// Set in Init and read by every fill method, so Init has to run before SetScrollLists.
        /// </summary>
        DataManager dataManager;

        /// <summary>
        /// Pooled lists, one per category; the parent GameObject of each list is the panel that is
        /// shown or hidden when tabs switch.
        /// </summary>
        [SerializeField]
        private ScrollableList muzzelScroll, scopeScroll, bulletScroll, textureScroll, tacDviceScroll;

        //  Buttons
        [SerializeField]
        private CustomToogle muzzelBtn, scopeBtn, bulletBtn, textureBtn, tacDviceBtn;

        [SerializeField]
        GunScriptableData gunData;

        [SerializeField]
        private WeaponScreen weaponScreen;

        [SerializeField]
        private GameObject gunModalsParent;

        /// <summary>
        /// Indexed by casting a GunAccessoriesCategory to int, so the length and order of this
        /// array must match that enum.
        /// </summary>
        [SerializeField]
        private GameObject[] btns;

        /// <summary>
        /// The tab whose isOn is cleared on back; it stays null until OnBtnClick passes its checks
        /// or ResetScreen sets it.
        /// </summary>
        CustomToogle currentClickedBtn;

        /// <summary>
        /// The list whose panel is visible; OnBtnClick hides this panel before it shows the new
        /// one.
        /// </summary>
        ScrollableList currentActiveScroll;
        /// <summary>
        /// Static, so it is shared across instances and can be read from outside; set through the
        /// ItemSelected event and cleared on back.
        /// </summary>
        public static GunAccessoriesScrollableItem currentSelectedItem;


        protected override void OnEnable()
        {
            // Only the back hook follows enable state; the ItemSelected subscription is tied to
            // SetScrollLists and OnBackBtnClick instead.
            TopMenu.OnBackPress += OnBackBtnClick;
        }

        protected override void OnDisable()
        {
            TopMenu.OnBackPress -= OnBackBtnClick;
            // Running the back path here also clears the selection and unsubscribes when the
            // screen is hidden by some other route.
            weaponScreen.SetCurrentModalActivation(false);
            OnBackBtnClick();
        }

        public void Init()
        {
            dataManager = DataManager.instance;
            // Pool sizes cap each category: a gun's array must not exceed these counts (10, or 20
            // for textures), since the fill loops index itemsList directly.
            muzzelScroll.OnStart(10); scopeScroll.OnStart(10); bulletScroll.OnStart(10); textureScroll.OnStart(20); tacDviceScroll.OnStart(10);
        }

        public void SetScrollLists(GunScriptableData gunData)
        {
            this.gunData = gunData;
            SetMuzzelScrollView();
            SetScopeScrollView();
            SetBulletScrollView();
            SetTextureScrollView();
            SetTacticalDeviceScrollView();
            // Set before the first tab click so that OnBtnClick has a panel to hide.
            currentActiveScroll = muzzelScroll;
            // Paired with the unsubscribe in OnBackBtnClick.
            GunAccessoriesScrollableItem.ItemSelected += SetSelectedItem;
            // Opens the muzzle tab and selects its first item, if muzzelBtn is on and that item is
            // active.
            OnMuzzelBtnClick(muzzelBtn);
        }


        void SetSelectedItem(GunAccessoriesScrollableItem item)
        {
            // Clears the highlight of the previous choice before the new item replaces it.
            if (currentSelectedItem != null)
            {
                currentSelectedItem.selectedImg.SetActive(false);
            }
            currentSelectedItem = item;
            UpdateGunModal();
        }


        void SetMuzzelScrollView()
        {
            // Hides every pooled item first, so entries left over from a gun with more silencers
            // disappear.
            muzzelScroll.DisableAllItems();

            var length = gunData.TypeOfSilencerAvilable.Length;

            // With no silencers the tab is hidden and the whole list stays disabled; OnBtnClick
            // relies on this to ignore the category.
            if (length <= 0)
            {
                btns[(int)GunAccessoriesCategory.Silencer].SetActive(false);
                return;
            }

            btns[(int)GunAccessoriesCategory.Silencer].SetActive(true);
            for (int i = 0; i < gunData.TypeOfSilencerAvilable.Length; i++)
            {
                // Item i is bound to the i-th silencer id, looked up through DataManager, and its
                // highlight is reset so no stale selection shows.
                muzzelScroll.itemsList[i].gameObject.SetActive(true);
                muzzelScroll.itemsList[i].selectedImg.SetActive(false);
                ((GunAccessoriesScrollableItem)muzzelScroll.itemsList[i]).Init(dataManager.GetSilencerData(gunData.TypeOfSilencerAvilable[i]), gunData);
            }
        }

        /// <summary>
        /// Same pattern as the muzzle list, for scopes.
        /// </summary>
        void SetScopeScrollView()
        {
            scopeScroll.DisableAllItems();

            var length = gunData.TypeOfScopeAvilable.Length;

            if (length <= 0)
            {
                btns[(int)GunAccessoriesCategory.Scope].SetActive(false);
                return;
            }

            btns[(int)GunAccessoriesCategory.Scope].SetActive(true);
            for (int i = 0; i < gunData.TypeOfScopeAvilable.Length; i++)
            {
                scopeScroll.itemsList[i].gameObject.SetActive(true);
                scopeScroll.itemsList[i].selectedImg.SetActive(false);
                ((GunAccessoriesScrollableItem)scopeScroll.itemsList[i]).Init(dataManager.GetScopeData(gunData.TypeOfScopeAvilable[i]), gunData);
            }
        }

        /// <summary>
        /// Same pattern, for bullets taken from BulletsList.
        /// </summary>
        void SetBulletScrollView()
        {
            bulletScroll.DisableAllItems();

            var length = gunData.BulletsList.Length;

            if (length <= 0)
            {
                btns[(int)GunAccessoriesCategory.Bullet].SetActive(false);
                return;
            }

            btns[(int)GunAccessoriesCategory.Bullet].SetActive(true);
            for (int i = 0; i < gunData.BulletsList.Length; i++)
            {
                bulletScroll.itemsList[i].gameObject.SetActive(true);
                bulletScroll.itemsList[i].selectedImg.SetActive(false);
                ((GunAccessoriesScrollableItem)bulletScroll.itemsList[i]).Init(dataManager.GetBulletData(gunData.BulletsList[i]), gunData);
            }
        }

        /// <summary>
        /// Same pattern, for textures; this pool holds 20 items.
        /// </summary>
        void SetTextureScrollView()
        {
            textureScroll.DisableAllItems();

            var length = gunData.AvilableTextures.Length;
            if (length <= 0)
            {
                btns[(int)GunAccessoriesCategory.Texture].SetActive(false);
                return;
            }

            btns[(int)GunAccessoriesCategory.Texture].SetActive(true);
            for (int i = 0; i < gunData.AvilableTextures.Length; i++)
            {
                textureScroll.itemsList[i].gameObject.SetActive(true);
                textureScroll.itemsList[i].selectedImg.SetActive(false);
                ((GunAccessoriesScrollableItem)textureScroll.itemsList[i]).Init(dataManager.GetWeaponTextureData(gunData.AvilableTextures[i]), gunData);
            }
        }

        /// <summary>
        /// Same pattern, for tactical devices.
        /// </summary>
        void SetTacticalDeviceScrollView()
        {
            tacDviceScroll.DisableAllItems();

            var length = gunData.TypeOfTacticalDeviceAvilable.Length;

            if (length <= 0)
            {
                btns[(int)GunAccessoriesCategory.TacDevice].SetActive(false);
                return;
            }

            btns[(int)GunAccessoriesCategory.TacDevice].SetActive(true);
            for (int i = 0; i < gunData.TypeOfTacticalDeviceAvilable.Length; i++)
            {
                tacDviceScroll.itemsList[i].gameObject.SetActive(true);
                tacDviceScroll.itemsList[i].selectedImg.SetActive(false);
                ((GunAccessoriesScrollableItem)tacDviceScroll.itemsList[i]).Init(dataManager.GetTacticleData(gunData.TypeOfTacticalDeviceAvilable[i]), gunData);
            }
        }

        #region ButtonClicked

        public void OnMuzzelBtnClick(CustomToogle toggle)
        {
            // The toggle also reports being switched off; only the tab that has just been switched
            // on acts.
            if (!toggle.isOn) return;

            // Always passes item 0, so opening a tab selects the first entry of that category.
            OnBtnClick(muzzelScroll, (GunAccessoriesScrollableItem)muzzelScroll.itemsList[0], muzzelBtn);
        }

        public void OnScopeBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn) return;

            OnBtnClick(scopeScroll, (GunAccessoriesScrollableItem)scopeScroll.itemsList[0], scopeBtn);
        }

        public void OnBulletBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn) return;

            OnBtnClick(bulletScroll, (GunAccessoriesScrollableItem)bulletScroll.itemsList[0], bulletBtn);
        }

        public void OnTextureBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn) return;

            OnBtnClick(textureScroll, (GunAccessoriesScrollableItem)textureScroll.itemsList[0], textureBtn);
        }

        public void OnTacDeviceBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn) return;

            OnBtnClick(tacDviceScroll, (GunAccessoriesScrollableItem)tacDviceScroll.itemsList[0], tacDviceBtn);
        }

        void OnBtnClick(ScrollableList currentScroll, GunAccessoriesScrollableItem selectedItem, CustomToogle clickedBtn)
        {
            // Re-opening the tab whose first item is already selected does nothing.
            if (currentSelectedItem != null && currentSelectedItem == selectedItem)
            {
                return;
            }
            // A category the gun has none of leaves its pooled items disabled, holding another
            // gun's data: nothing is selected.
            if (!selectedItem.gameObject.activeSelf)
            {
                return;
            }
            // The preview is refreshed with no arguments before the first item of the new category
            // is applied.
            weaponScreen.UpdateGunModal();
            // Swaps the visible panel: the old list's parent is hidden and the new one's is shown.
            currentActiveScroll.transform.parent.gameObject.SetActive(false);
            currentActiveScroll = currentScroll;
            currentActiveScroll.transform.parent.gameObject.SetActive(true);
            currentClickedBtn = clickedBtn;
            // Clicks the first item as though the user had done so.
            selectedItem.OnClick();
            currentScroll.SetScroll();
        }

        #endregion

        #region Purches/Uninstances

        public void OnUnlockBtnClick()
        {
            // Needs a current selection; locked items and the item already in use are ignored.
            if (!currentSelectedItem.itemData.IsUnlock || currentSelectedItem.itemData.IsInUse)
                return;

            // Only an item that is not yet purchased is charged; an owned item is simply equipped
            // again. If the gold or cash debit returns false, nothing else happens.
            if (!currentSelectedItem.itemData.IsPurchased)
            {
                if (currentSelectedItem.itemData.ValueType == Mirinia.Smokehead.Store.Scriptable.CostType.Gold)
                {
                    if (!topMenu.SubstructGold(currentSelectedItem.itemData.Cost))
                        return;
                }
                else
                {
                    if (!topMenu.SubstructCash(currentSelectedItem.itemData.Cost))
                        return;
                }
            }

            // Clears the in-use flag on the visible items of this category. It runs before
            // BuyItem, since running it afterwards would also clear the chosen item's flag.
            RestScrollView(currentSelectedItem);
            currentSelectedItem.BuyItem();

            UpdateGunModal();
        }

        public void OnRemoveBtnClick()
        {
            // After removal the preview slot for this item's category is set to
            // GunAccessories.Non.
            currentSelectedItem.RemoveItem();

            weaponScreen.UpdateGunModal(((Accessories)currentSelectedItem.itemData).GunAccessoriesCategory, GunAccessories.Non);
        }

        void UpdateGunModal()
        {
            // Textures go to the overload that takes the whole Accessories. Other categories pass
            // the category and the accessory value. itemData must be an Accessories.
            if (((Accessories)currentSelectedItem.itemData).GunAccessoriesCategory == GunAccessoriesCategory.Texture)
                weaponScreen.UpdateGunModal((Accessories)currentSelectedItem.itemData);
            else
            {
                weaponScreen.UpdateGunModal(((Accessories)currentSelectedItem.itemData).GunAccessoriesCategory, ((Accessories)currentSelectedItem.itemData).GunAccessories);
            }
        }

        /// <summary>
        /// Maps the item's category to its list; any other category leaves everything unchanged.
        /// </summary>
        void RestScrollView(ScrollableItem item)
        {

            // Only scrollview need to be reset other will be change automatically;
            switch (((Accessories)item.itemData).GunAccessoriesCategory)
            {
                case GunAccessoriesCategory.Bullet:
                    // Rest Bullet Scroll List
                    RestScrollData(bulletScroll);
                    break;
                case GunAccessoriesCategory.Scope:
                    // Rest Scope Scroll List
                    RestScrollData(scopeScroll);
                    break;
                case GunAccessoriesCategory.Silencer:
                    // Rest Muzzel Scroll List
                    RestScrollData(muzzelScroll);
                    break;
                case GunAccessoriesCategory.TacDevice:
                    // Rest Tactical Scroll List
                    RestScrollData(tacDviceScroll);
                    break;
                case GunAccessoriesCategory.Texture:
                    // Rest Gun Texture Scroll List
                    RestScrollData(textureScroll);
                    break;
            }
        }

        void RestScrollData(ScrollableList scroll)
        {
            // Walks the whole pool but touches only active items, so disabled entries that still
            // hold another gun's data keep their flags.
            for (int i = 0; i < scroll.itemsList.Length; i++)
            {
                if (scroll.itemsList[i].gameObject.activeInHierarchy && scroll.itemsList[i].itemData.IsInUse)
                {
                    scroll.itemsList[i].itemData.IsInUse = false;
                }
            }
        }

        #endregion

        public void ResetScreen(GunScriptableData gunData)
        {
            // Activating the object first runs OnEnable, which hooks the back button, and then the
            // lists are refilled for the new gun.
            gameObject.SetActive(true);
            SetScrollLists(gunData);
            OnMuzzelBtnClick(muzzelBtn);
            // Marks the muzzle tab as both the tab cleared on back and the tab shown as on.
            currentClickedBtn = muzzelBtn;
            currentClickedBtn.isOn = true;
        }

        public override void OnBackBtnClick()
        {
            // The static selection is cleared so that no item from this gun carries over.
            currentSelectedItem = null;
            weaponScreen.UpdateGunModal();
            // Needs currentActiveScroll and currentClickedBtn to be set, so the screen must have
            // been filled before back or disable runs.
            currentActiveScroll.transform.parent.gameObject.SetActive(false);
            // Restores the muzzle list as the visible panel, which matches the tab that the next
            // fill opens.
            muzzelScroll.transform.parent.gameObject.SetActive(true);
            currentClickedBtn.isOn = false;
            GunAccessoriesScrollableItem.ItemSelected -= SetSelectedItem;

            base.OnBackBtnClick();
        }
    }
}
