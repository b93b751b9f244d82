/*
 * Represents one attachment for a particular gun in the weapon customization list. Init takes the
 * accessory and the gun it belongs to, and it reuses the gun popup found by tag. A click fills
 * that popup with both. Buying attaches the accessory to the gun and writes its id into the
 * matching slot of the gun's server record. It also adds the id to the category's purchased list
 * when new, saves the gun locally and runs the shared purchase step. RemoveItem undoes the
 * attachment, clears the slot and posts the player data directly.
 */
using UnityEngine;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI.Screen.Store;
using Mirinia.Smokehead.UI.Store;

namespace Mirinia.Smokehead.Store.Items
{
    public class GunAccessoriesScrollableItem : ScrollableItem
    {
        /// <summary>
        /// Gun this attachment applies to; it is set in Init and used by every buy and remove step.
        /// </summary>
        private GunScriptableData gunData;
        /// <summary>
        /// Unlike the other item types, this event passes the accessory item type itself to
        /// subscribers.
        /// </summary>
        public static event System.Action<GunAccessoriesScrollableItem> ItemSelected;

        public void Init(Accessories itemData, GunScriptableData gunData)
        {
            this.gunData = gunData;

            // The tag lookup runs only when no popup is held yet, so calling Init again on the
            // same item keeps its popup.
            if (popup == null)
                popup = GameObject.FindGameObjectWithTag("CustomeGunDetails").GetComponent<GunDescriptionPop>();
            base.Init(itemData);
        }

        protected override void SetData()
        {
            base.SetData();
        }
        

        public override void OnClick()
        {
            // Compares by reference, so a click is stopped only when this exact item is the
            // selected one.
            if (WeaponeCoustomizationScreen.currentSelectedItem == this)
                return;
            base.OnClick();
            ItemSelected(this);
            ((GunDescriptionPop)popup).SetData(gunData, (Accessories)itemData);
            SetPopBtn(itemData);
        }

        public override void BuyItem()
        {
            // AddData must run before base.BuyItem, which sets IsPurchased to true; after that, a
            // first purchase would no longer reach the purchased lists.
            gunData.AddAccessories((Accessories)itemData);
            ((GunDescriptionPop)popup).SetBuyBtnContent(BuyBtnState.Inuse, itemData.ItemCategory);
            AddData();
            // The gun is saved under its own ItemID, because the accessory change lives in
            // gunData.
            PlayerPrefSerialization.Save(gunData.ItemID, gunData);
            base.BuyItem();
        }

        private void AddData()
        {
            // Reads the gun's record by id, and the switch picks the slot for this accessory's
            // category. For example, a Scope sets currentScopeID and, on its first purchase, is
            // also added to purchasedScopeIDList. Categories not listed change nothing.
            GunServerData gunServerData = playerData.GetGunServerData(gunData.ItemID);
            switch (((Accessories)itemData).GunAccessoriesCategory)
            {
                case GunAccessoriesCategory.Bullet :
                    gunServerData.currentBulletID = itemData.ItemID;
                    if (!itemData.IsPurchased)
                    {
                        playerData.purchasedBulletIDList.Add(itemData.ItemID);                        
                    }
                    break;
                case GunAccessoriesCategory.Scope:
                    gunServerData.currentScopeID = itemData.ItemID;
                    if (!itemData.IsPurchased)
                    {
                        playerData.purchasedScopeIDList.Add(itemData.ItemID);
                    }
                    break;
                case GunAccessoriesCategory.Silencer:
                    gunServerData.currentSilencerID = itemData.ItemID;
                    if (!itemData.IsPurchased)
                    {
                        playerData.purchasedSilencerIDList.Add(itemData.ItemID);
                    }
                    break;
                case GunAccessoriesCategory.TacDevice:
                    gunServerData.currentTacticalDeviceID = itemData.ItemID;
                    if (!itemData.IsPurchased)
                    {
                        playerData.purchasedTacDeviceIDList.Add(itemData.ItemID);
                    }
                    break;
                case GunAccessoriesCategory.Texture:
                    gunServerData.currentTextureID = itemData.ItemID;
                    if (!itemData.IsPurchased)
                    {
                        playerData.purchasedTextureIDList.Add(itemData.ItemID);
                    }
                    break;
            }
        }

        public void RemoveItem()
        {
            // Clearing the in-use flag before SetPopBtn makes an unlocked, owned accessory show
            // the Equiped button.
            itemData.IsInUse = false;
            SetPopBtn(itemData);
           
            gunData.RemoveCurrentAccessories((Accessories)itemData);
            RemoveData();
            PlayerPrefSerialization.Save(gunData.ItemID, gunData);
            // Only the player data is posted here; the network and profile calls of the shared
            // purchase step are not made on removal.
            DataManager.instance.serverDataManager.PostPlayerData();
        }

        /// <summary>
        /// Clears the removed attachment's slot in the gun's record of the player data.
        /// </summary>
        private void RemoveData()
        {
            // Empties only the slot for this category; the purchased lists keep the id, so the
            // accessory stays owned.
            GunServerData gunServerData = playerData.GetGunServerData(gunData.ItemID);
            switch (((Accessories)itemData).GunAccessoriesCategory)
            {
                case GunAccessoriesCategory.Bullet:
                    gunServerData.currentBulletID = string.Empty;
                    break;
                case GunAccessoriesCategory.Scope:
                    gunServerData.currentScopeID = string.Empty;
                    break;
                case GunAccessoriesCategory.Silencer:
                    gunServerData.currentSilencerID = string.Empty;
                    break;
                case GunAccessoriesCategory.TacDevice:
                    gunServerData.currentTacticalDeviceID = string.Empty;
                    break;
                case GunAccessoriesCategory.Texture:
                    gunServerData.currentTextureID = string.Empty;
                    break;
            }
        }
    }
}
