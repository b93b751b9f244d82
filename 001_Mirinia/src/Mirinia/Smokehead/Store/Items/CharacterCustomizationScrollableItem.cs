/*
 * Backs one jacket or mask entry in the character customization lists. Init finds the detail popup
 * and the character preview by tag, then runs the base Init. A click raises the static
 * ItemSelected event, dresses the preview in the item's armour type and accessory, refills the
 * popup and sets its button. BuyItem records the item's id in the purchased list for its armour
 * type, then runs the base buy and saves the current character.
 */
using System;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.UI.Store;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Items
{
    public class CharacterCustomizationScrollableItem : ScrollableItem
    {
    /// <summary>
    /// Static, so one event serves every instance; the customization screen subscribes to it to
    /// track which item is selected.
    /// </summary>
    public static event Action<CharacterCustomizationScrollableItem> ItemSelected;
        /// <summary>
        /// Found only in Init, so UpdateModal and OnClick need Init to have run first.
        /// </summary>
        StoreCharacter modal;
        #region PRIVATE_FUNCTION
        private void OnEnable()
        {

        }

        private void OnDisable()
        {
        }


        #endregion

        #region PUBLIC_FUNCTION
        public override void Init(StoreScriptableData itemData)
        {
            this.itemData = itemData;
            // Both tag lookups need an active object with that tag in the scene when Init runs.
            popup = GameObject.FindGameObjectWithTag("CharacterCustomizationDetail").GetComponent<CharacterDescriptionPop>();
            modal = GameObject.FindGameObjectWithTag("UICharacterModal").GetComponent<StoreCharacter>();

            base.Init(itemData);
        }

        /// <summary>
        /// Set PopupData
        /// </summary>
        protected override void SetData()
        {
            base.SetData();
            ((CharacterDescriptionPop)popup).SetData((ArmourScriptableData)this.itemData);

        }

        public override void OnClick()
        {
            base.OnClick();
            ItemSelected.Invoke(this);
            UpdateModal(((ArmourScriptableData)itemData).ArmoutType, ((ArmourScriptableData)itemData).CharacterAccessories);
            ((CharacterDescriptionPop)popup).SetData((ArmourScriptableData)this.itemData);
            SetPopBtn(itemData);

        }
        public void UpdateModal(ArmourType category, CharacterAccessories type)
        {
            modal.CustomiseModal(category, type);
        }

        public override void BuyItem()
        {
            // Only Jacket and Mask record an id; any other armour type goes straight to
            // base.BuyItem and the save.
            switch (((ArmourScriptableData)itemData).ArmoutType)
            {
                case ArmourType.Jacket:
                    // Re-equipping an owned item comes here too, so an owned id is not added again.
                    AddOnce(playerData.purchasedJacketIDList, itemData.ItemID);
                    break;
                case ArmourType.Mask:
                    AddOnce(playerData.purchasedMaskIDList, itemData.ItemID);
                    break;
            }
			base.BuyItem();
			 // Runs after base.BuyItem and is keyed by the current character's ItemID.
			 PlayerPrefSerialization.Save(this.playerData.CurrentCharacter().ItemID, this.playerData.CurrentCharacter());

        }

        

       

       
        #endregion
    }
}
