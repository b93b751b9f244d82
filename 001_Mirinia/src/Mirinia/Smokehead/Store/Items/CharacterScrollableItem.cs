/*
 * Represents one character entry in the store's scrolling list. It looks up the character popup
 * and the preview model by tag, fills the popup when data is set, and on a click redraws the
 * preview and announces the selection. Buying marks the character's mask and jacket as owned and
 * in use and saves both. It then points the player's current mask and jacket at them and records
 * all three ids before the shared purchase step runs.
 */
using UnityEngine;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.UI.Screen.Store;
using Mirinia.Smokehead.UI.Store;

namespace Mirinia.Smokehead.Store.Items
{
    public class CharacterScrollableItem : ScrollableItem
    {
        /// <summary>
        /// Preview component found by tag in Init; OnClick asks it to redraw the body for the
        /// chosen character.
        /// </summary>
        StoreCharacter modal;
        /// <summary>
        /// OnClick raises this directly with each accepted item, so a subscriber is expected to be
        /// attached before the first click.
        /// </summary>
        public static event System.Action<ScrollableItem> ItemSelected;
        public Transform parent;

        public override void Init(StoreScriptableData itemData)
        {
            // Both lookups must run before base.Init, because base.Init calls SetData, and this
            // class's SetData casts and fills the popup.
            popup = GameObject.FindGameObjectWithTag("CharacterDetail").GetComponent<CharacterDescriptionPop>();
            modal = GameObject.FindGameObjectWithTag("UICharacterModal").GetComponent<StoreCharacter>();
            base.Init(itemData);
        }

        protected override void SetData()
        {
            base.SetData();
            ((CharacterDescriptionPop)popup).SetData((CharacterScriptableData)itemData);
        }

        public override void OnClick()
        {
            // Clicking the character the screen already holds as selected does nothing; the match
            // is by ItemID, not by object.
            if(CharacterScreen.currentSelectedItem != null && CharacterScreen.currentSelectedItem.itemData.ItemID == itemData.ItemID)
            {
                return;
            }

            base.OnClick();
            ItemSelected(this);
            modal.UpdateBody((CharacterScriptableData)itemData);
            ((CharacterDescriptionPop)popup).SetData((CharacterScriptableData)itemData);
            SetPopBtn(itemData);
        }

        public override void BuyItem()
        {
            // The jacket and mask worn now are flagged as not in use before the new character's
            // pieces are flagged as in use.
            playerData.CurrentJacket().IsInUse = false;
            playerData.CurrentMask().IsInUse = false;
            ((CharacterScriptableData)itemData).CharacterMask().IsPurchased = true;
            ((CharacterScriptableData)itemData).CharacterMask().IsInUse = true;
            // Each piece is saved under its own ItemID right after its flags change.
            PlayerPrefSerialization.Save(((CharacterScriptableData)itemData).CharacterMask().ItemID, ((CharacterScriptableData)itemData).CharacterMask());
            ((CharacterScriptableData)itemData).CharacterJacket().IsPurchased = true;
            ((CharacterScriptableData)itemData).CharacterJacket().IsInUse = true;
            PlayerPrefSerialization.Save(((CharacterScriptableData)itemData).CharacterJacket().ItemID, ((CharacterScriptableData)itemData).CharacterJacket());

            // The current ids must switch before base.BuyItem, which posts the player data to the
            // server.
            playerData.CurrentMaskID = ((CharacterScriptableData)itemData).MaskID;
            playerData.CurrentJacketID = ((CharacterScriptableData)itemData).JacketID;
            // Re-equipping an owned character comes here too, so owned ids are not added again.
            AddOnce(playerData.purchasedCharacterIDList, itemData.ItemID);
            AddOnce(playerData.purchasedMaskIDList, ((CharacterScriptableData)itemData).MaskID);
            AddOnce(playerData.purchasedJacketIDList, ((CharacterScriptableData)itemData).JacketID);
            // The shared step marks the character itself as purchased and in use, refreshes the
            // buy button and sends the data out.
            base.BuyItem();
        }
    }
}
