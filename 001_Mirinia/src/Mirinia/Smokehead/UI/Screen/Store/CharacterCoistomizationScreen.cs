/*
 * Lets the player try on and buy jackets and masks on a 3D character preview. Start fills both
 * lists from DataManager, subscribes to item selection and selects the player's current jacket.
 * Each OnEnable shows the preview under the character camera and, once the lists exist, reopens on
 * the jacket tab. Buying charges gold or cash for an unowned item, clears and saves the in-use
 * flag on every item of that slot, then lets the item buy itself. Any exit goes through
 * OnBackBtnClick, which rebuilds the preview from playerData and hands the cameras back to the
 * weapon screen.
 */
using System;
using System.Collections.Generic;
using Mirinia.Smokehead.ADS;
using Mirinia.Smokehead.Store.Items;
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.UI.ScreenPackage;


namespace Mirinia.Smokehead.UI.Screen.Store
{
    public class CharacterCoistomizationScreen : UIScreen
    {
        #region VARIABLES

        /// <summary>
        /// Each list's parent object is the panel shown or hidden when the tabs switch.
        /// </summary>
        [SerializeField] private ScrollableList jacketScroll;
        [SerializeField] private ScrollableList maskScroll;

        [SerializeField] private CustomToogle armourBtn;
        [SerializeField] private CustomToogle maskBtn;

        [SerializeField] private DataManager dataManager;

        [SerializeField] private StoreCharacter modal;

        [SerializeField] private Mirinia.Smokehead.Player.Data.PlayerData playerData;

        [SerializeField] private GameObject characterModalsParent;
        [SerializeField] private GameObject weaponeScreenCamera;
        [SerializeField] private Camera characterScreenBGCamera;
        /// <summary>
        /// Offset handed to the preview together with characterScreenBGCamera, both in OnEnable and
        /// in every Update.
        /// </summary>
        [SerializeField] private Vector3 modalPositionAccordingToCamera;

        [SerializeField] private GameObject characterLight;
        [SerializeField] private GameObject weaponLight;

        /// <summary>
        /// Tab whose parent panel is currently shown; SetScrollLists sets it before its first
        /// OnArmourBtnClick, because OnBtnClick hides this panel before switching.
        /// </summary>
        private ScrollableList currentActiveScroll;
        /// <summary>
        /// Set only through the ItemSelected handler; OnBuyBtnClick reads it without a null check,
        /// so an item must have been clicked first.
        /// </summary>
        private CharacterCustomizationScrollableItem currentSelectedItem;

        /// <summary>
        /// Unity runs OnEnable before Start on first activation, so this stays false then and the
        /// reselect in OnEnable is skipped until Start has built the lists.
        /// </summary>
        private bool isListSet;
        #endregion

        #region PRIVATE_FUNCTION
        protected override void Awake() {
            base.Awake();
        }

        protected override void OnEnable()
        {
            TopMenu.OnBackPress += OnBackBtnClick;
            SettingsPanel.SendActiveMsg+=SetModalRotation;

           
            characterModalsParent.SetActive(true);
            modal.SetModalAccordingToCamera(characterScreenBGCamera, modalPositionAccordingToCamera,1);
            modal.SetIdelAnimation();
          
            characterScreenBGCamera.gameObject.SetActive(true);
            weaponeScreenCamera.SetActive(false);

            // Passes the saved player data to the preview before any item click changes it.
            modal.CustomiseModal(playerData);

            modal.ResetModalRotation();


            if (isListSet)
            {
                // Forces the jacket tab on so the screen always reopens on jackets with the
                // current jacket selected.
                armourBtn.isOn = true;
                OnArmourBtnClick(armourBtn);
                SetCurrentItem(jacketScroll,playerData.CurrentJacketID);

            }
		    characterLight.SetActive(true);
            weaponLight.SetActive(false);

        }


        protected override void OnDisable()
        {
            TopMenu.OnBackPress-=OnBackBtnClick;
		    SettingsPanel.SendActiveMsg-=SetModalRotation;
            // Runs the back handling on every disable, so leaving by any route restores the
            // preview and cameras.
            OnBackBtnClick();
            
			if (currentSelectedItem != null)
            {

                // Hides the last highlight so it is not still shown when the screen reopens; the
                // reference is cleared below.
                currentSelectedItem.selectedImg.SetActive(false);          
                
            }

              // Unity objects compare equal to null once destroyed, so these checks skip lights
              // that are already gone.
              if(characterLight!=null)
                 characterLight.SetActive(false);
            if(weaponLight!=null)
            weaponLight.SetActive(true);

            currentSelectedItem = null;


        }

        // The selection handler added in SetScrollLists stays while the screen is hidden; it goes with the screen.
        private void OnDestroy()
        {
            CharacterCustomizationScrollableItem.ItemSelected -= SetSelectedItem;
        }

        #endregion

        #region PUBLIC_FUNCTION

       

        private void Start()
        {
            dataManager = DataManager.instance;
            SetScrollLists();
            isListSet = true;
            // Start runs once, after the lists exist, so the first opening also lands on the
            // player's current jacket.
            SetCurrentItem(jacketScroll,playerData.CurrentJacketID);

        }

        /// <summary>
        /// Placing the preview every frame keeps it at the same offset from the camera even if the
        /// camera moves.
        /// </summary>
        private void Update() {
            modal.SetModalAccordingToCamera(characterScreenBGCamera, modalPositionAccordingToCamera,1);
        }

        private void SetModalRotation(bool enable)
        {
            modal.SetRotation(enable);
        }

		   public void SetScrollLists()
        {
            SetArmourScrollView();
            SetMaskScrollView();
            currentActiveScroll=jacketScroll;
            // Added once here and removed only in OnDestroy, so it is not added twice across
            // openings.
            CharacterCustomizationScrollableItem.ItemSelected += SetSelectedItem;
			// Does nothing unless armourBtn is already on, since OnArmourBtnClick returns early
			// for a toggle that is off.
			OnArmourBtnClick(armourBtn);
        }

        /// <summary>
        /// Clicking the item already selected changes nothing; otherwise the previous item's
        /// highlight is hidden before the new item is stored.
        /// </summary>
        private void SetSelectedItem(CharacterCustomizationScrollableItem item) {
            if (currentSelectedItem == item)
            {
                return;
            }
            if (currentSelectedItem != null)
            {
                currentSelectedItem.selectedImg.SetActive(false);
            }
            currentSelectedItem = item;
        }

        private void SetArmourScrollView()
        {


            // The loop indexes itemsList up to jacketList.Length, so OnStart must leave at least
            // that many entries.
            jacketScroll.OnStart(dataManager.jacketList.Length);

            for (int i = 0; i < dataManager.jacketList.Length; i++)
            {
                jacketScroll.itemsList[i].Init(dataManager.jacketList[i]);

            }

           
        }

        private void SetMaskScrollView()
        {
            maskScroll.OnStart(dataManager.maskList.Length);

            for (int i = 0; i < dataManager.maskList.Length; i++)
            {
                maskScroll.itemsList[i].Init(dataManager.maskList[i]);
            }

        }

        public void OnArmourBtnClick(CustomToogle toggle)
        {
            // Toggle callbacks fire when turning off as well; only the toggle that turns on
            // switches the panel.
            if(!toggle.isOn)
            return;
             OnBtnClick(jacketScroll, (CharacterCustomizationScrollableItem)jacketScroll.itemsList[0]);
            // After switching panels, clicks the player's current jacket so the preview and popup
            // show it.
            SetCurrentItem(jacketScroll,playerData.CurrentJacketID);
           
        }

        public void OnMaskBtnClick(CustomToogle toggle)
        {
            if(!toggle.isOn)
            return;
            OnBtnClick(maskScroll, (CharacterCustomizationScrollableItem)maskScroll.itemsList[0]);
            SetCurrentItem(maskScroll,playerData.CurrentMaskID);

        }

        private void OnBtnClick(ScrollableList currentScroll, CharacterCustomizationScrollableItem selectedItem)
        {
            // Old panel is hidden before the new one is shown; if the same list is passed again it
            // is hidden and then shown, ending visible.
            currentActiveScroll.transform.parent.gameObject.SetActive(false);
            currentActiveScroll = currentScroll;
            currentActiveScroll.transform.parent.gameObject.SetActive(true);


        }

        /// <summary>
        /// Returns the first item in scroll whose ItemID equals id, or null when none matches.
        /// </summary>
        public CharacterCustomizationScrollableItem GetItemIndex(string id, ScrollableList scroll)
        {
            for (int i = 0; i < scroll.itemsList.Length; i++)
            {
                if (scroll.itemsList[i].itemData.ItemID == id)
                {
                    return (CharacterCustomizationScrollableItem) scroll.itemsList[i];
                }
            }
            return null;
        }

        public void OnBuyBtnClick()
        {
            // An equipped item needs nothing; an owned one that is not in use skips payment below
            // and is only re-equipped.
            if(currentSelectedItem.itemData.IsInUse)
            return;

            if (!currentSelectedItem.itemData.IsPurchased)
            {
                // Gold-priced items go to SubstructGold and any other cost type to SubstructCash;
                // a false return stops the purchase before any flag or list changes.
                if (currentSelectedItem.itemData.ValueType == Mirinia.Smokehead.Store.Scriptable.CostType.Gold)
                {
                    if (!topMenu.SubstructGold(currentSelectedItem.itemData.Cost))
                    {
                        return;
                    }
                }
                else if (!topMenu.SubstructCash(currentSelectedItem.itemData.Cost))
                {
					return;
                }
            }
            // Clears the in-use flags of the matching slot before BuyItem, so the previously
            // equipped piece is no longer marked in use when the new one is bought.
            RestScrollView(currentSelectedItem);
            currentSelectedItem.BuyItem();
            SendAnalyticsEvent("BuyClick",new Dictionary<string, object>{ {"Player", DataManager.instance.playerProfile.PlayerId}, { "Item bought", currentSelectedItem.itemData.ItemDisplatName } } );
        }

        private void RestScrollView(ScrollableItem item)
        {
            // Only the mask and jacket lists are cleared; any other armour type clears nothing.
            switch (((Mirinia.Smokehead.Store.Scriptable.ArmourScriptableData)item.itemData).ArmoutType)
            {
                case Mirinia.Smokehead.Store.ArmourType.Mask:
                    RestScrollData(maskScroll);
                    break;

                case Mirinia.Smokehead.Store.ArmourType.Jacket:
                    RestScrollData(jacketScroll);
                    break;
            }
        }

        /// <summary>
        /// Only items marked in use are changed and saved under their ItemID; the rest are not
        /// rewritten.
        /// </summary>
        private void RestScrollData(ScrollableList scroll)
        {
            for (int i = 0; i < scroll.itemsList.Length; i++)
            {
                if (scroll.itemsList[i].itemData.IsInUse)
                {
                    scroll.itemsList[i].itemData.IsInUse = false;
                    PlayerPrefSerialization.Save(scroll.itemsList[i].itemData.ItemID, scroll.itemsList[i].itemData);
                }
            }
        }


      

        

        /// <summary>
        /// When user BackBtn cliked, Disable current Screen
        /// </summary>
        public override void OnBackBtnClick()
        {
            // Rebuilds the preview from playerData, replacing whatever item clicks showed through
            // UpdateModal.
            modal.CustomiseModal(playerData);
            modal.ResetModalRotation();
            if (characterModalsParent != null)
                characterModalsParent.SetActive(false);
            if (characterScreenBGCamera != null)
                characterScreenBGCamera.gameObject.SetActive(false);
            if (weaponeScreenCamera != null)
                weaponeScreenCamera.SetActive(true);
            base.OnBackBtnClick();

            // Leaves the mask tab off; OnEnable turns the armour tab on when the screen reopens.
            maskBtn.isOn = false;

        }

        /// <summary>
        /// Linear search where index counts the items passed: if the third item matches, index
        /// stops at 2, that item is clicked and the view scrolls to 2. itemID must be in the list,
        /// and every entry must be a CharacterCustomizationScrollableItem for the foreach cast.
        /// </summary>
        private void SetCurrentItem(ScrollableList scroll,string itemID)
        {
            int index = 0;
            foreach (CharacterCustomizationScrollableItem item in scroll.itemsList)
            {
                if(item.itemData.ItemID == itemID)
                {
                    break;
                }
                index++;
            }
            ((CharacterCustomizationScrollableItem)scroll.itemsList[index]).OnClick();
            scroll.SetScrollViewAtCurrenctSelectedItem(index);

        }
        #endregion
    }
}
