/*
 * Lets the player choose and buy the playable character, shown on a full-body preview. Start fills
 * the list from characterList, subscribes to selection and selects the current character. Later
 * openings turn the preview cameras and lights back on, re-subscribe and reselect, while every
 * disable unsubscribes and runs the back handling. Buying pays for an unowned, unlocked character,
 * clears in-use flags across the list, lets the item buy itself and puts the character's hand
 * texture on playerHandMaterial. The animation buttons switch the preview between idle and the
 * character's other animations and update a label.
 */
using System;
using System.Collections.Generic;
using Mirinia.Smokehead.ADS;
using Mirinia.Smokehead.Store.Items;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.UI.ScreenPackage;


namespace Mirinia.Smokehead.UI.Screen.Store
{
    public class CharacterScreen : UIScreen
    {
        #region VARIABLES
        [SerializeField] private DataManager jsonManager;

        [SerializeField] private ScrollableList characterScroll;

        [SerializeField] private GameObject characterModalsParent;
        [SerializeField] private StoreCharacter modal;

        [SerializeField] private Mirinia.Smokehead.Player.Data.PlayerData playerData;

        [SerializeField] private Camera fullBoayCamear;
        [SerializeField] private Vector3 modalPositionAccordingToCamera;

        [SerializeField] private GameObject weaponeScreenCamera;
        [SerializeField] private GameObject characterScreenBGCamera;

        /// <summary>
        /// Static, so it is shared by every instance and kept between openings until OnBackBtnClick
        /// clears it.
        /// </summary>
        public static ScrollableItem currentSelectedItem;

        /// <summary>
        /// False before Start; Start subscribes on its own, so the OnEnable subscription only
        /// happens on later openings, keeping one subscription at a time.
        /// </summary>
        private bool areScrollsSet;

        [SerializeField] private Material playerHandMaterial;

        [SerializeField] private GameObject characterLight;
        [SerializeField] private GameObject weaponLight;

        [SerializeField] private Text characterModeText;

        /// <summary>
        /// Position of the player's current character in characterScroll, found by SetCurrentItem.
        /// </summary>
        public int currentSelectedItemIndex;
        #endregion

        #region PRIVATE_FUNCTION
        protected override void Awake() {
            base.Awake();
        }

        protected override void OnEnable() {  
            TopMenu.OnBackPress += OnBackBtnClick;
            SettingsPanel.SendActiveMsg+=SetModalRotation;

            characterModalsParent.SetActive(true);
            fullBoayCamear.gameObject.SetActive(true);
            characterScreenBGCamera.SetActive(true);

            weaponeScreenCamera.SetActive(false);
            characterLight.SetActive(true);
            weaponLight.SetActive(false);

            modal.SetModalAccordingToCamera(fullBoayCamear, modalPositionAccordingToCamera,1);
            modal.SetIdelAnimation();
            modal.ResetModalRotation();

			// On first activation Start has not run yet, so there is no list to reselect from.
			if(areScrollsSet)
			{
            	CharacterScrollableItem.ItemSelected+=SetSelectedItem;
            	SetCurrentItem();
			}
        }


        protected override void OnDisable()
        {

            TopMenu.OnBackPress-=OnBackBtnClick;
            SettingsPanel.SendActiveMsg-=SetModalRotation;
            // Removed on every disable, unlike the customization screen, so OnEnable must add it
            // back.
            CharacterScrollableItem.ItemSelected -= SetSelectedItem;
            
            if(characterLight!=null)
                 characterLight.SetActive(false);
            if(weaponLight!=null)
            weaponLight.SetActive(true);

            // Back handling also clears the static selection and its highlight whenever the screen
            // is disabled.
            OnBackBtnClick();
        }

        private void SetModalRotation(bool enable)
        {
            modal.SetRotation(enable);
        }

      


        #endregion

        #region PUBLIC_FUNCTION

       

        private void Start()
        {
            SetScrollLists();
			areScrollsSet=true;
        }

        private void SetScrollLists()
        {
            // Subscribed before SetCurrentItem so the selection it makes is handled here.
            CharacterScrollableItem.ItemSelected += SetSelectedItem;
            SetCharacterScrollView();
            SetCurrentItem();
        }

        private void SetSelectedItem(ScrollableItem item) {
            // The previous highlight is hidden only when a different item is chosen; clicking the
            // same item keeps it.
            if (currentSelectedItem != null && currentSelectedItem != item)
            { 
                currentSelectedItem.selectedImg.SetActive(false);
            }
            currentSelectedItem = item;
            modal.SetIdelAnimation();

			// The label shows the mode the change button will switch to next: idle now, so it
			// reads HAPPY.
			characterModeText.text="HAPPY";

        }

    
        private void SetCharacterScrollView()
        {
            Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData[] data = jsonManager.characterList;

            characterScroll.OnStart(data.Length);

            int i = 0;
            foreach (Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData characterData in data)
            {
                // OnStart is sized to the data, and i walks the same array, so each entry gets one
                // character.
                characterScroll.itemsList[i].Init(characterData);
                i++;
            }
        }
        

        public void OnBuyBtnClick()
        {
            // Locked or already equipped characters cannot be bought or re-equipped.
            if ((currentSelectedItem.itemData.IsUnlock == false) || currentSelectedItem.itemData.IsInUse)
            {
                return;
            }

            if (!currentSelectedItem.itemData.IsPurchased)
           {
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
            // Clears every in-use flag in the list before BuyItem, so the previous character is no
            // longer marked in use.
            RestScrollData(characterScroll);
			currentSelectedItem.BuyItem();
            Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData  characterData = (Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData)currentSelectedItem.itemData;
            // Loads the hand texture from Resources at the character's path and assigns it to a
            // shared material, so every renderer using that material shows it.
            Texture2D characterHand = (Texture2D)Resources.Load(characterData.HandTexturePath());
            playerHandMaterial.mainTexture = characterHand;

            SendAnalyticsEvent("BuyClick",new Dictionary<string, object>{ {"Player", DataManager.instance.playerProfile.PlayerId}, { "Item bought", currentSelectedItem.itemData.ItemDisplatName } } );


        }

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

       

        public void UpdateModal(Mirinia.Smokehead.Store.GunAccessoriesCategory category, Mirinia.Smokehead.Store.GunAccessories type)
        {
           
        }

        /// <summary>
        /// When user BackBtn cliked, Disable current Screen
        /// </summary>
        public override void OnBackBtnClick()
        {
            // Base handling runs first, then the preview is reset to its default rotation and idle
            // animation.
            base.OnBackBtnClick();

            modal.ResetModalRotation();
            modal.SetIdelAnimation();

            if (characterModalsParent != null)
                characterModalsParent.SetActive(false);
            if (fullBoayCamear != null)
                fullBoayCamear.gameObject.SetActive(false);
            if (characterScreenBGCamera != null)
                characterScreenBGCamera.SetActive(false);
            if (weaponeScreenCamera != null)
                weaponeScreenCamera.SetActive(true);
            // Clearing the static reference lets the next opening start fresh, with SetCurrentItem
            // choosing again.
            if (currentSelectedItem != null)
            {
                currentSelectedItem.selectedImg.SetActive(false);
                currentSelectedItem = null;
            }


        }

        public void ModalAnimationNextBtnClick()
        {
            // Passes +1 here and -1 from the previous button as the step.
            modal.SetDanceAnimation(1);
        }
        
        
        public void ModalAnimationPreviousBtnClick()
        {
            modal.SetDanceAnimation(-1);
        }

		public void OnChangeAnimationBtnClick()
		{
		    // From idle, plays the selected character's accessory animation and the label switches
		    // to IDLE; otherwise it returns to idle and reads HAPPY.
		    if(modal.isIdeal)
            {
                modal.ChangeAnimation(((Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData)currentSelectedItem.itemData).CharacterAccessories);
				characterModeText.text="IDLE";
				SendAnalyticsEvent("HappyButton", new Dictionary<string, object>{ {"Player", DataManager.instance.playerProfile.PlayerId}, { "Character", currentSelectedItem.itemData.ItemDisplatName} } );

            }
			else
			{
			    modal.SetIdelAnimation();
				characterModeText.text="HAPPY";

			}
		}
		
		/// <summary>
		/// Same linear search as the customization screen: the current character's id must be in
		/// the list, or the index runs past its end.
		/// </summary>
		private void SetCurrentItem()
		{
            string id = playerData.CurrentCharacter().ItemID;
            currentSelectedItemIndex=0;
            foreach (ScrollableItem item in characterScroll.itemsList)
            {
                if (item.itemData.ItemID == id)
                {
                    break;
                }
                currentSelectedItemIndex++;
            }
            ((CharacterScrollableItem)characterScroll.itemsList[currentSelectedItemIndex]).OnClick();
            characterScroll.SetScrollViewAtCurrenctSelectedItem(currentSelectedItemIndex);
            // Updates the preview body from the current character after the list selection.
            modal.UpdateBody(playerData.CurrentCharacter());
		}

        #endregion
    }
}
