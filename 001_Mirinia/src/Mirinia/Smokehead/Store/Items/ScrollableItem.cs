/*
 * Base behaviour for every entry in a store scroll list. Init stores the item data and calls the
 * overridable SetData, which shows the name, fetches the sprite from the object manager and
 * refreshes the lock icon. Derived items assign the popup before calling base.Init and call
 * SetPopBtn on click to pick the popup's buy button. BuyItem flags the item as purchased and in
 * use, refreshes that button and pushes the player data to the network and the server.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI.Screen.Store;
using Mirinia.Smokehead.UI.Store;

namespace Mirinia.Smokehead.Store.Items
{
    public class ScrollableItem : MonoBehaviour
    {

        [SerializeField]
        protected PlayerData playerData;
        public StoreScriptableData itemData;
        [SerializeField]
        protected ObjectManager objectManager;
        [SerializeField]
        protected Image img;
        [SerializeField]
        protected Text nameText;
        [SerializeField]
        protected GameObject lockImg;
        /// <summary>
        /// Assigned by each derived item; SetPopBtn uses it directly, and the derived classes cast
        /// it to their own popup type.
        /// </summary>
        protected ItemDescriptionPopup popup;


        /// <summary>
        /// Switched on by OnClick to mark the selected entry; this class never switches it off.
        /// </summary>
        public GameObject selectedImg;


        public void SetItemLockStatus()
        {
            // Does nothing until Init has stored the data.
            if (itemData == null)
                return;

            if (itemData.IsUnlock == true)
            {
                lockImg.SetActive(false);
            }
            else
            {
                // Unlocks once the player's current rank reaches the item's unlock level; for
                // example, rank 5 against level 5 unlocks, while rank 4 keeps the lock. The flag
                // is written onto the item data, so later checks skip the rank comparison.
                if (playerData.PlayerProfile().CurrentRank >= itemData.ItemLevelToUnlock)
                {
                    itemData.IsUnlock = true;
                    lockImg.SetActive(false);
                }
                else
                {
                    lockImg.SetActive(true);
                }
            }
        }

        public virtual void Init(StoreScriptableData itemData)
        {
            this.itemData = itemData;
            SetData();
        }

        protected virtual void SetData()
        {
            nameText.text = itemData.ItemDisplatName;
            img.sprite =objectManager.GetSprite(TypeOfList.StoreScrollableItems, itemData.ItemName);

            SetItemLockStatus();
        }

        protected void SetPopBtn(StoreScriptableData data)
        {
            // A locked item leaves the button unchanged. An unlocked item shows Buy when not
            // owned, Inuse when owned and worn, and Equiped when owned but not worn.
            if (data.IsUnlock == true)
            {
                if (data.IsPurchased == false)
                {
                    popup.SetBuyBtnContent(BuyBtnState.Buy,data.ItemCategory);
                }
                else
                {
                    if (data.IsInUse == true)
                    {
                        popup.SetBuyBtnContent(BuyBtnState.Inuse, data.ItemCategory);
                        // Only the in-use branch writes the item back into the player's current
                        // selection and saves it.
                        SetItemInPlayerData(data);
                    }
                    else
                    {
                        popup.SetBuyBtnContent(BuyBtnState.Equiped, data.ItemCategory);
                    }
                }
            }
        }

        public virtual void OnClick()
        {
            selectedImg.SetActive(true);
        }

        /// <summary>
        /// Checks with a linear Contains first, so adding the same id twice leaves a single copy.
        /// </summary>
        protected static void AddOnce(System.Collections.Generic.List<string> purchasedList, string id)
        {
            if (!purchasedList.Contains(id))
            {
                purchasedList.Add(id);
            }
        }

        public virtual void BuyItem()
        {
            // Setting both flags before SetPopBtn sends an unlocked item into the in-use branch,
            // which also records it as current in the player data.
            itemData.IsPurchased = true;
            itemData.IsInUse = true;

            SetPopBtn(itemData);
            NetworkManager.instance.SetPlayerDataOnNetwork();

            DataManager.instance.serverDataManager.PostPlayerData();
            DataManager.instance.serverDataManager.PostPlayerProfile();
        }

        private void SetItemInPlayerData(StoreScriptableData data)
        {
            // Each category sets the matching current id. The weapon categories also place the
            // item at its WeaponType index in both the id list and the weapon list, for example
            // Gun at RIFLES and Pistol at PISTOLS.
            switch (data.ItemCategory)
            {
                case StoreItemCategory.Jacket:
                    playerData.CurrentJacketID = data.ItemID;
                    break;
                case StoreItemCategory.Character:
                    playerData.CurrentCharacterID = data.ItemID;
                    break;
                case StoreItemCategory.Grenade:
                    playerData.CurrentWeaponIDList[(int)WeaponType.GRENADE] = data.ItemID;
                    playerData.CurrentWeaponList()[(int)WeaponType.GRENADE] = (GrenadeScriptableData)data;
                    break;
                case StoreItemCategory.Gun:
                    playerData.CurrentWeaponIDList[(int)WeaponType.RIFLES] = data.ItemID;
                    playerData.CurrentWeaponList()[(int)WeaponType.RIFLES] = (GunScriptableData)data;
                    break;
                case StoreItemCategory.knife:
                    playerData.CurrentWeaponIDList[(int)WeaponType.KNIFE] = data.ItemID;
                    playerData.CurrentWeaponList()[(int)WeaponType.KNIFE] = (KnifeScriptableData)data;
                    break;
                case StoreItemCategory.Mask:
                    playerData.CurrentMaskID = data.ItemID;
                    break;
                case StoreItemCategory.Pistol:
                    playerData.CurrentWeaponIDList[(int)WeaponType.PISTOLS] = data.ItemID;
                    playerData.CurrentWeaponList()[(int)WeaponType.PISTOLS] = (GunScriptableData)data;
                    break;
            }
            // Saves the whole player data under the player's id, whatever the category.
            PlayerPrefSerialization.Save(playerData.id, playerData);
        }

        private void DisableModal()
        {

        }
    }
}
