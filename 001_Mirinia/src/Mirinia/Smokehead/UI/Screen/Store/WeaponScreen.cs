using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Items;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI.ScreenPackage;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Screen.Store
{
    /// <summary>
    /// Weapon screen.
    /// </summary>
    public class WeaponScreen : UIScreen
    {
        /// <summary>
        /// Data manager for accessing data.
        /// </summary>
        [SerializeField]
        DataManager dataManager;

        /// <summary>
        /// The weapon customization screen for upgrade from the weapon store.
        /// </summary>
        [SerializeField]
        WeaponeCoustomizationScreen weaponCustomizationScreen;

        /// <summary>
        /// The pistol scroll view.
        /// </summary>
        [SerializeField]
        ScrollableList pistolScroll;

        [SerializeField]
        CustomToogle pistoltoggle;

        /// <summary>
        /// The rifel scroll view.
        /// </summary>
        [SerializeField]
        ScrollableList rifelScroll;

        /// <summary>
        /// The grenade scroll view.
        /// </summary>
        [SerializeField]
        ScrollableList grenadeScroll;

        /// <summary>
        /// The sniper scroll view.
        /// </summary>
        [SerializeField]
        ScrollableList sniperScroll;
        
        /// <summary>
        /// The SMG scroll view.
        /// </summary>
        [SerializeField]
        ScrollableList SMGScroll;

        /// <summary>
        /// The gun modals parent that wil; be activated with gun modal data.
        /// </summary>
        [SerializeField]
        GameObject gunModalsParent;

        /// <summary>
        /// The grenade modals parent that wil; be activated with gun modal data.
        /// </summary>
        [SerializeField]
        GameObject grenadeModalsParent;

        /// <summary>
        /// The gun description popup holding the gun description updated according to the current selected item.
        /// </summary>
        [SerializeField]
        GameObject gunDescriptionPopup;

        /// <summary>
        /// The grenade description popup holding the grenade description updated according to the current selected item.
        /// </summary>
        [SerializeField]
        GameObject grenadeDescriptionPopup;

        /// <summary>
        /// The current active scroll.
        /// </summary>
        ScrollableList currentActiveScroll;

        /// <summary>
        /// The temporary active scroll.
        /// </summary>
        ScrollableList tempActiveScroll;

        /// <summary>
        /// Currents the selected item.
        /// </summary>
        public ScrollableItem currentSelectedItem;

        /// <summary>
        /// The temporary selected item.
        /// </summary>
        public ScrollableItem tempSelectedItem;

        /// <summary>
        /// Checker determining weather the scroll lists are set or not.
        /// </summary>
        bool areScrollsSet;

        /// <summary>
        /// When the object is enabled.
        /// </summary>
        protected override void OnEnable()
        {
            // Back-press is subscribed on every enable, whether or not Init has run, and OnDisable
            // always unsubscribes it, so each enable/disable pair stays balanced.
            TopMenu.OnBackPress += OnBackBtnClick;

            // Before Start has run Init, the scroll lists have no items, so rotation, selection
            // handlers and restoring the last view are skipped on the first enable.
            if (areScrollsSet)
            {
                SetScrollModalRotation(true);
                // These static events are removed in OnDisable. Adding them here again on each
                // re-enable keeps exactly one subscription while the screen is visible.
                GunScrollableItem.ItemSelected += SetSelectedItem;
                GrenadeScrollableItem.ItemSelected += SetSelectedItem;
                
                // OnScreenDisable and OnBackBtnClick clear currentActiveScroll, so after a normal
                // hide the screen reopens on the pistol tab with its first item selected.
                if (currentActiveScroll == null)
                {
                    // The toggle is set on first because OnPistolBtnClick returns early when the
                    // toggle is off.
                    pistoltoggle.isOn = true;
                    currentActiveScroll = pistolScroll;
                    OnPistolBtnClick(pistoltoggle);
                }
                else
                {
                    // This branch covers a hide that left currentActiveScroll set, such as
                    // OnUpgradeBtnClick, which restores it just before deactivating the screen.
                    SetScrollActivaton(currentActiveScroll, true);

                    if (currentSelectedItem != null)
                        currentSelectedItem.selectedImg.SetActive(true);

                    SetCurrentModalActivation(true);

                    // Any scroll other than grenades holds only GunScrollableItem entries, so the
                    // cast holds. It still assumes currentSelectedItem is not null on this path.
                    if (currentActiveScroll != grenadeScroll)
                    {
                        GunScrollableItem gunItem = (GunScrollableItem)currentSelectedItem;
                        gunItem.SetPopup();
                    }
                }
            }
        }

        /// <summary>
        /// When the object is disabled.
        /// </summary>
        protected override void OnDisable()
        {
            TopMenu.OnBackPress -= OnBackBtnClick;

            if (areScrollsSet)
                SetScrollModalRotation(false);

            // OnScreenDisable runs even if Init never ran. It does nothing then, because
            // currentActiveScroll is still null.
            OnScreenDisable();
            // Removing a handler that was never added is a no-op for C# events, so this is
            // harmless on the first disable.
            GunScrollableItem.ItemSelected -= SetSelectedItem;
            GrenadeScrollableItem.ItemSelected -= SetSelectedItem;
        }

        void OnApplicationPause(bool pauseStatus)
        {
        }

        /// <summary>
        /// Calls the init
        /// </summary>
        public void Start()
        {
            // Init is routed through Start, not Awake, presumably so that DataManager.instance
            // exists and the Inspector references are ready.
            Init();
        }

        /// <summary>
        /// Initialize the configuration.
        /// </summary>
        public void Init()
        {
            // The base Awake is called by hand from Init instead of being left to Unity's
            // lifecycle.
            base.Awake();
            dataManager = DataManager.instance;
            SetScrollLists();
            weaponCustomizationScreen.Init();
            // Set last, so the OnEnable restore logic only runs once every scroll and the
            // customization screen have been initialised.
            areScrollsSet = true;
        }

        /// <summary>
        /// Sets the scroll lists.
        /// </summary>
        public void SetScrollLists()
        {
            // Every scroll must be populated before OnPistolBtnClick, because it reads
            // itemsList[0] and updates lock status on the pistol items.
            SetPistolScrollView();
            SetRifelScrollView();
            SetGrenadeScrollView();
            SetSniperScrollView();
            SetSMGScrollView();
            // Set before OnBtnClick so that the pistol scroll counts as the previous scroll and
            // gets deactivated.
            currentActiveScroll = pistolScroll;
            // This subscription comes before OnPistolBtnClick so that the OnClick on the first
            // pistol reaches SetSelectedItem. The OnEnable from the same frame skipped subscribing
            // because areScrollsSet was still false.
            GunScrollableItem.ItemSelected += SetSelectedItem;
            GrenadeScrollableItem.ItemSelected += SetSelectedItem;
            OnPistolBtnClick(pistoltoggle);
        }

        /// <summary>
        /// Sets the current selected item.
        /// </summary>
        /// <param name="item">Item to be selected.</param>
        void SetSelectedItem(ScrollableItem item)
        {
            // Re-selecting the same item is ignored, so its highlight is not switched off.
            if (currentSelectedItem == item)
                return;

            // Only the highlight of the previous item is cleared here. Turning on the new item's
            // highlight is left to the item itself.
            if (currentSelectedItem != null)
                currentSelectedItem.selectedImg.SetActive(false);

            currentSelectedItem = item;
            // The temp copy survives OnScreenDisable, which clears only currentActiveScroll.
            // OnUpgradeBtnClick restores from it.
            tempSelectedItem = currentSelectedItem;
        }

        /// <summary>
        /// Sets the pistol scroll view.
        /// </summary>
        void SetPistolScrollView()
        {
            List<GunScriptableData> gunList = GetGunList(GunType.Pistol, dataManager.gunList);
            // OnStart is expected to create exactly gunList.Count items, so itemsList lines up
            // index for index with the filtered list. For example, 3 pistols in gunList give items
            // 0 to 2.
            pistolScroll.OnStart(gunList.Count);

            int tempCount = 0;
            foreach (GunScriptableData gun in gunList)
            {
                ((GunScrollableItem)pistolScroll.itemsList[tempCount]).Init(gun);
                tempCount++;
            }
        }

        /// <summary>
        /// Sets the rifel scroll view.
        /// </summary>
        void SetRifelScrollView()
        {
            List<GunScriptableData> gunList = GetGunList(GunType.Rifel, dataManager.gunList);
            rifelScroll.OnStart(gunList.Count);
            int tempCount = 0;

            foreach (GunScriptableData gun in gunList)
            {
                ((GunScrollableItem)rifelScroll.itemsList[tempCount]).Init(gun);
                tempCount++;
            }
        }

        /// <summary>
        /// Sets the sniper scroll view.
        /// </summary>
        void SetSniperScrollView()
        {
            List<GunScriptableData> gunList = GetGunList(GunType.Sniper, dataManager.gunList);
            sniperScroll.OnStart(gunList.Count);
            int tempCount = 0;

            foreach (GunScriptableData gun in gunList)
            {
                ((GunScrollableItem)sniperScroll.itemsList[tempCount]).Init(gun);
                tempCount++;
            }
        }
        
        /// <summary>
        /// Sets the SMG scroll view.
        /// </summary>
        void SetSMGScrollView()
        {
            List<GunScriptableData> gunList = GetGunList(GunType.SMG, dataManager.gunList);
            SMGScroll.OnStart(gunList.Count);
            int tempCount = 0;

            foreach (GunScriptableData gun in gunList)
            {
                ((GunScrollableItem)SMGScroll.itemsList[tempCount]).Init(gun);
                tempCount++;
            }
        }

        /// <summary>
        /// Sets the grenade scroll view.
        /// </summary>
        void SetGrenadeScrollView()
        {
            // Grenades are not filtered. Every entry in dataManager.grenadeList gets one item.
            GrenadeScriptableData[] grenadeList = dataManager.grenadeList;
            grenadeScroll.OnStart(grenadeList.Length);
            int tempCount = 0;

            foreach (GrenadeScriptableData grenade in dataManager.grenadeList)
            {
                ((GrenadeScrollableItem)grenadeScroll.itemsList[tempCount]).Init(grenade);
                tempCount++;
            }
        }

        /// <summary>
        /// Gets the gun list filtered according to the gun type.
        /// </summary>
        /// <returns>The gun list.</returns>
        /// <param name="gunType">Gun type.</param>
        List<GunScriptableData> GetGunList(GunType gunType, GunScriptableData[] listToFilter)
        {
            // The order of dataManager.gunList is kept, so the first gun of a type becomes the
            // default selection for that tab.
            List<GunScriptableData> validatedList = new List<GunScriptableData>();

            foreach (GunScriptableData gun in listToFilter)
            {
                if (gun.GunType == gunType)
                {
                    validatedList.Add(gun);
                }
            }
            return validatedList;
        }

        /// <summary>
        /// Raises the pistol button click event.
        /// </summary>
        /// <param name="toggle">Custom toggle.</param>
        public void OnPistolBtnClick(CustomToogle toggle)
        {
            // Toggle groups also fire this handler when a toggle turns off. Ignoring the off event
            // stops the tab being selected twice.
            if (!toggle.isOn)
                return;

            // OnBtnClick switches scrolls before OnClick selects the item. The first item is
            // always the default, so an empty category would throw here.
            OnBtnClick(pistolScroll, pistolScroll.itemsList[0]);
            ((GunScrollableItem)pistolScroll.itemsList[0]).OnClick();
        }

        /// <summary>
        /// Raises the rifel button click event.
        /// </summary>
        /// <param name="toggle">Custom toggle.</param>
        public void OnRifelBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn)
                return;

            OnBtnClick(rifelScroll, rifelScroll.itemsList[0]);
            ((GunScrollableItem)rifelScroll.itemsList[0]).OnClick();
        }

        /// <summary>
        /// Raises the grenade button click event.
        /// </summary>
        /// <param name="toggle">Custom toggle.</param>
        public void OnGrenadeBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn)
                return;

            OnBtnClick(grenadeScroll, grenadeScroll.itemsList[0]);
            ((GrenadeScrollableItem)grenadeScroll.itemsList[0]).OnClick();
        }

        /// <summary>
        /// Raises the sniper button click event.
        /// </summary>
        /// <param name="toggle">Custom toggle.</param>
        public void OnSniperBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn)
                return;

            OnBtnClick(sniperScroll, sniperScroll.itemsList[0]);
            ((GunScrollableItem)sniperScroll.itemsList[0]).OnClick();
        }
        
        /// <summary>
        /// Raises the SMG button click event.
        /// </summary>
        /// <param name="toggle">Custom toggle.</param>
        public void OnSmgBtnClick(CustomToogle toggle)
        {
            if (!toggle.isOn)
                return;

            OnBtnClick(SMGScroll, SMGScroll.itemsList[0]);
            ((GunScrollableItem)SMGScroll.itemsList[0]).OnClick();

        }

        void SetPopup(GunScrollableItem item)
        {

        }

        /// <summary>
        /// Set the scroll items lock status to current level.
        /// </summary>
        /// <param name="scroll">Scroll.</param>
        void SetScrollItems(ScrollableList scroll)
        {
            for (int i = 0; i < scroll.itemsList.Length; i++)
            {
                scroll.itemsList[i].SetItemLockStatus();
            }
        }

        /// <summary>
        /// Genetic button click event for the scroll item.
        /// </summary>
        /// <param name="currentScroll">Current scroll.</param>
        /// <param name="selectedItem">Selected item.</param>
        void OnBtnClick(ScrollableList currentScroll, ScrollableItem selectedItem)
        {
            // The previous item's model must be hidden while currentSelectedItem still points to
            // it, before the new item's OnClick replaces it.
            if (currentSelectedItem != null)
                SetCurrentModalActivation(false);

            if (currentActiveScroll != null)
                SetScrollActivaton(currentActiveScroll, false);

            currentActiveScroll = currentScroll;
            SetScrollActivaton(currentActiveScroll, true);
            tempActiveScroll = currentActiveScroll;
            // Description popups and model parents are switched in pairs, so exactly one of the
            // gun or grenade sets is visible.
            SetDescriptionPopup(currentScroll);
            currentActiveScroll.SetScroll();
            // Lock status is refreshed every time a tab opens, so it reflects changes that
            // happened while other tabs were showing.
            SetScrollItems(currentScroll);
        }

        /// <summary>
        /// Current Modal activated and deactivated on current item is selected or deselected.
        /// </summary>
        /// <param name="enable">If set to <c>true</c> enable.</param>
        public void SetCurrentModalActivation(bool enable)
        {
            // The cast follows the item category, so grenade data must always sit on a
            // GrenadeScrollableItem and all other data on a GunScrollableItem.
            if (currentSelectedItem.itemData.ItemCategory == StoreItemCategory.Grenade)
            {
                GrenadeScrollableItem grenadeItem = (GrenadeScrollableItem)currentSelectedItem;
                grenadeItem.DisableGrenadeItem(enable);
            }
            else
            {
                GunScrollableItem gunItem = (GunScrollableItem)currentSelectedItem;
                gunItem.DisableGunItem(enable);
            }
        }

        /// <summary>
        /// Sets gun or grenadeDescription popup activation.
        /// </summary>
        /// <param name="scroll">Scroll.</param>
        void SetDescriptionPopup(ScrollableList scroll)
        {
            if (scroll == grenadeScroll)
            {
                gunDescriptionPopup.SetActive(false);
                grenadeDescriptionPopup.SetActive(true);
                grenadeModalsParent.SetActive(true);
                gunModalsParent.SetActive(false);
            }
            else
            {
                grenadeModalsParent.SetActive(false);
                gunModalsParent.SetActive(true);
                gunDescriptionPopup.SetActive(true);
                grenadeDescriptionPopup.SetActive(false);
            }
        }

        /// <summary>
        /// Opens the weapon customization screen on upgrade button click.
        /// </summary>
        public void OnUpgradeBtnClick()
        {
            // Deactivating triggers OnDisable and OnScreenDisable, which clear currentActiveScroll
            // and hide the model. The next lines restore both from the temp copies, so the gun
            // stays shown behind the customization screen.
            gameObject.SetActive(false);
            currentActiveScroll = tempActiveScroll;
            currentSelectedItem = tempSelectedItem;
            SetCurrentModalActivation(true);
            // The cast assumes the upgrade button is only reachable for guns.
            weaponCustomizationScreen.ResetScreen((GunScriptableData)((GunScrollableItem)currentSelectedItem).itemData);
        }

        /// <summary>
        /// Buys or equips the selected item on buy button click.
        /// </summary>
        public void OnBuyBtnClick()
        {
            // Locked items and the item already equipped do nothing. Already purchased items skip
            // payment and are only equipped.
            if (!currentSelectedItem.itemData.IsUnlock || currentSelectedItem.itemData.IsInUse)
                return;

            if (!currentSelectedItem.itemData.IsPurchased)
            {
                if (currentSelectedItem.itemData.ValueType == CostType.Gold)
                {
                    // A failed deduction, presumably from insufficient funds, aborts before any
                    // equip state changes.
                    if (!topMenu.SubstructGold(currentSelectedItem.itemData.Cost))
                        return;
                }
                else
                {
                    if (!topMenu.SubstructCash(currentSelectedItem.itemData.Cost))
                        return;
                }
            }
            // Clearing IsInUse has to happen before BuyItem, which presumably marks the new item
            // as in use, so only one item per slot stays equipped.
            RestScrollView(currentSelectedItem);
            // Categories not listed here still clear their slot in RestScrollView, but BuyItem is
            // never called for them.
            switch (((BaseWeaponScriptableData)currentSelectedItem.itemData).WeaponCategory)
            {
                case WeaponCategory.Grenade:
                    ((GrenadeScrollableItem)currentSelectedItem).BuyItem();
                    break;
                case WeaponCategory.Gun:
                case WeaponCategory.Pistol:
                    ((GunScrollableItem)currentSelectedItem).BuyItem();
                    break;
            }
          
                // The analytics event is sent for equips of items already owned too, not only for
                // real purchases.
                SendAnalyticsEvent("BuyClick", new Dictionary<string, object> {
                { "Player", DataManager.instance.playerProfile.PlayerId },
                {"Item bought", currentSelectedItem.itemData.ItemDisplatName} });
        }


        /// <summary>
        /// Reste scroll item selection by reseting all item in usage.
        /// </summary>
        /// <param name="item">Item.</param>
        void RestScrollView(ScrollableItem item)
        {
            switch (((BaseWeaponScriptableData)item.itemData).WeaponCategory)
            {
                case WeaponCategory.Grenade:
                    RestScrollData(grenadeScroll);
                    break;
                case WeaponCategory.Gun:
                case WeaponCategory.Pistol:
                    // Rifles, snipers and SMGs share one slot, so equipping any of them unequips
                    // all three lists. Pistols have a slot of their own.
                    switch (((GunScriptableData)item.itemData).GunType)
                    {
                        case GunType.Pistol:
                            RestScrollData(pistolScroll);
                            break;
                        case GunType.Rifel:
                        case GunType.Sniper:
                        case GunType.SMG:
                            RestScrollData(rifelScroll);
                            RestScrollData(sniperScroll);
                            RestScrollData(SMGScroll);
                            break;
                    }
                    break;
            }
        }


        void RestScrollData(ScrollableList scroll)
        {
            for (int count = 0; count < scroll.itemsList.Length; count++)
            {
                // Only changed items are written back to PlayerPrefs, which keeps the number of
                // saves low.
                if (scroll.itemsList[count].itemData.IsInUse)
                {
                    scroll.itemsList[count].itemData.IsInUse = false;
                    PlayerPrefSerialization.Save(scroll.itemsList[count].itemData.ItemID, scroll.itemsList[count].itemData);
                }
            }
        }

        /// <summary>
        /// Updates the gun modal for show after buy button click.
        /// </summary>
        /// <param name="category">Category.</param>
        /// <param name="type">Type.</param>
        public void UpdateGunModal(GunAccessoriesCategory category, GunAccessories type)
        {
            // A grenade is selected whenever the grenade scroll is visible, so the cast below
            // would fail. The parameterless overload has no such guard.
            if (grenadeScroll.gameObject.activeInHierarchy)
                return;

            GunScrollableItem item = (GunScrollableItem)currentSelectedItem;
            item.UpdateGunModal(category, type);
        }

        /// <summary>
        /// Updates the gun modal for show after buy button click.
        /// </summary>
        /// <param name="accessories">Accessories.</param>
        public void UpdateGunModal(Accessories accessories)
        {
            if (grenadeScroll.gameObject.activeInHierarchy)
                return;

            GunScrollableItem item = (GunScrollableItem)currentSelectedItem;
            item.UpdateGunModal(accessories);
        }

        /// <summary>
        /// Updates the gun modal for show after buy button click.
        /// </summary>
        public void UpdateGunModal()
        {
            GunScrollableItem item = (GunScrollableItem)currentSelectedItem;
            item.UpdateGunModal();
        }

        /// <summary>
        /// Sets scroll activation.
        /// </summary>
        /// <param name="scroll">Scroll object to be activated or deactivated.</param>
        /// <param name="enable">If set to <c>true</c> enable.</param>
        void SetScrollActivaton(ScrollableList scroll, bool enable)
        {
            // The parent object holds the whole scroll view, so that is what gets toggled rather
            // than the list itself.
            scroll.transform.parent.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Sets the scroll modal rotation for rotation of model when user hold and swipes on screen.
        /// </summary>
        /// <param name="enable">If set to <c>true</c> enable.</param>
        void SetScrollModalRotation(bool enable, ScrollableList scroll)
        {
            // The foreach cast would throw on grenade items, which is why the grenade scroll is
            // never passed here.
            foreach (GunScrollableItem item in scroll.itemsList)
            {
                item.gun.SetModalRotation(enable);
                // Each model is reset on both enable and disable, so it always reopens facing its
                // default direction.
                item.gun.ResetModalRotation();
            }
        }

        /// <summary>
        /// Sets the scroll modal rotation.
        /// </summary>
        /// <param name="enable">If set to <c>true</c> enable.</param>
        void SetScrollModalRotation(bool enable)
        {
            SetScrollModalRotation(enable, pistolScroll);
            SetScrollModalRotation(enable, rifelScroll);
            SetScrollModalRotation(enable, sniperScroll);
            SetScrollModalRotation(enable, SMGScroll);
        }

        /// <summary>
        /// When the back button is clicked in this screen.
        /// </summary>
        public override void OnBackBtnClick()
        {
            SetScrollModalRotation(false);
            // OnScreenDisable runs CancleScrollSet again, but only when currentActiveScroll is
            // still set. The call here assumes a scroll is active, since back is only reachable
            // while the screen is shown.
            currentActiveScroll.CancleScrollSet();
            OnScreenDisable();
            currentActiveScroll = null;
            base.OnBackBtnClick();
        }

        /// <summary>
        /// When store screen disables for all purpose.
        /// </summary>
        void OnScreenDisable()
        {

            // A null value means the screen was already torn down, for example by back then
            // disable, which makes a second call a no-op.
            if (currentActiveScroll != null)
            {
                SetCurrentModalActivation(false);
                currentActiveScroll.CancleScrollSet();
                SetScrollActivaton(currentActiveScroll, false);
                currentActiveScroll = null;

                if (currentSelectedItem != null)
                    currentSelectedItem.selectedImg.SetActive(false);
            }

        }
    }
}
