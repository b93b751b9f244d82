/*
 * Represents one gun entry in the store list. It owns a preview model built from the gun's
 * resource path and placed under a shared holder found by tag. A click raises a static event that
 * hides the preview of each enabled gun item, then shows this item's preview, fills the gun popup
 * and sets the buy button. The UpdateGunModal overloads let callers redraw this preview for one
 * attachment, one accessory or the gun's full current setup. Buying a new gun creates its server
 * record from the gun's current attachment ids.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI.Store;

namespace Mirinia.Smokehead.Store.Items
{
    public class GunScrollableItem : ScrollableItem
    {
        /// <summary>
        /// Preview component created in InitiateGun; its parent object is the one that gets shown
        /// and hidden.
        /// </summary>
        public StoreGun gun;


        private static event System.Action OnBtnClick;
        public static event System.Action<ScrollableItem> ItemSelected;
        public Transform parent;

        private void OnEnable()
        {
            OnBtnClick += DisableGunItem;
        }

        private void OnDisable()
        {
            OnBtnClick -= DisableGunItem;
        }

        public override void Init(StoreScriptableData itemData)
        {
            // These lookups come before base.Init, whose SetData override fills the gun popup.
            // InitiateGun comes after it because it reads itemData.
            popup = GameObject.FindGameObjectWithTag("GunDetails").GetComponent<GunDescriptionPop>();
            parent = GameObject.FindGameObjectWithTag("UIGunParent").transform;
            base.Init(itemData);
            
            InitiateGun();
        }

        private void InitiateGun()
        {
            gun = Instantiate(Resources.Load<GameObject>(itemData.StoreObjPath())).GetComponentInChildren<StoreGun>();
            gun.parent.transform.parent = parent;
            gun.parent.transform.localPosition = Vector3.zero;
            // The preview is drawn with the gun's current attachments before it is hidden.
            gun.UpdateModal((GunScriptableData)itemData);
            
            gun.parent.SetActive(false);
        }

        protected override void SetData()
        {
            base.SetData();
            ((GunDescriptionPop)popup).SetData((GunScriptableData)itemData);
        }

       
        public override void OnClick()
        {
            // A visible preview means this gun is already selected, so the click is ignored.
            if (gun.parent.activeInHierarchy)
                return;
            base.OnClick();

            // Hides the gun previews of the other items before this one is shown.
            if (OnBtnClick != null)
                OnBtnClick();

            if (ItemSelected != null)
                ItemSelected(this);

            gun.parent.SetActive(true);
            
            ((GunDescriptionPop)popup).SetData((GunScriptableData)itemData);
            SetPopBtn(itemData);
        }

        public void SetPopup()
        {
            ((GunDescriptionPop)popup).SetData((GunScriptableData)itemData);
        }

        public void UpdateGunModal(GunAccessoriesCategory category,GunAccessories type)
        {
            gun.UpdateModal(category,type);
        }

        public void UpdateGunModal(Accessories accessories)
        {
            gun.UpdateModal(accessories);
        }

        /// <summary>
        /// Redraws the preview from the gun data as a whole, picking up any attachment changes
        /// saved into it.
        /// </summary>
        public void UpdateGunModal()
        {
            gun.UpdateModal((GunScriptableData)itemData);
        }

        public void DisableGunItem()
        {
            if (gun.gameObject.activeInHierarchy)
            {
                gun.parent.SetActive(false);
            }
        }

        public void DisableGunItem(bool enable)
        {
            if (gun != null)
                gun.parent.SetActive(enable);
        }

        public override void BuyItem()
        {
            // The new record copies each current attachment id from the gun data. Owned guns skip
            // this block, so no second record is added when a gun is re-equipped.
            if (!itemData.IsPurchased)
            {
                GunServerData data = new GunServerData();
                data.gunID = itemData.ItemID;
                data.currentSilencerID = ((GunScriptableData)itemData).CurrentSilencerID;
                data.currentScopeID = ((GunScriptableData)itemData).CurrentScopeID;
                data.currentBulletID = ((GunScriptableData)itemData).CurrentBulletID;
                data.currentTextureID = ((GunScriptableData)itemData).CurrentTextureID;
                data.currentTacticalDeviceID = ((GunScriptableData)itemData).CurrentTacticalDeviceID;
                playerData.purchasedGunList.Add(data);
            }
            base.BuyItem();
        }
    }
}
