/*
 * Represents one grenade entry in the store list, with its own preview model loaded from a
 * resource path and parented under a shared holder found by tag. A click first raises a private
 * static event that each enabled grenade item handles by hiding its own preview. It then shows
 * this item's preview, fills the grenade popup and sets the buy button. Buying a grenade not yet
 * owned adds its id to the purchased list and a new server record before the shared purchase step.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI.Store;

namespace Mirinia.Smokehead.Store.Items
{
    public class GrenadeScrollableItem : ScrollableItem
    {
        public  Transform parent;
        private StoreGrenade grenade;

        /// <summary>
        /// Static, so one invocation reaches every enabled grenade item; OnEnable and OnDisable
        /// keep the subscribers matched to the active items.
        /// </summary>
        private static event System.Action OnBtnClick;
        public static event System.Action<ScrollableItem> ItemSelected;

        private void OnEnable()
        {
            OnBtnClick += DisableGrenadeItem;
        }

        private void OnDisable()
        {
            OnBtnClick -= DisableGrenadeItem;
        }

        public override void Init(StoreScriptableData itemData)
        {
            // These lookups come before base.Init, and InitiateModal comes after it because it
            // reads the itemData stored there.
            popup = GameObject.FindGameObjectWithTag("GrenadeDetails").GetComponent<GrenadeDescriptionPop>();
            parent = GameObject.FindGameObjectWithTag("GrenadeModalParent").transform;
            base.Init(itemData);
            
            InitiateModal();
        }

        protected override void SetData()
        {
            base.SetData();
        }

        private void InitiateModal()
        {
            // Each item instantiates its own copy of the prefab; the StoreGrenade found in its
            // children holds the parent object that is moved and toggled.
            grenade = Instantiate(Resources.Load<GameObject>(((GrenadeScriptableData)itemData).StoreObjPath())).GetComponentInChildren<StoreGrenade>();
            grenade.parent.transform.parent = parent;
            grenade.parent.transform.localPosition = Vector3.zero;
            // Previews start hidden, so only the clicked item's preview shows.
            grenade.parent.SetActive(false);
        }

        public override void OnClick()
        {
            // A visible preview means this item is already selected, so the click is ignored.
            if (grenade.parent.activeInHierarchy)
                return;
            base.OnClick();

            // Hides the grenade previews of the other items before this one is shown.
            if (OnBtnClick != null)
                OnBtnClick();

            if (ItemSelected != null)
                ItemSelected(this);

            grenade.parent.SetActive(true);

            ((GrenadeDescriptionPop)popup).SetData((GrenadeScriptableData)itemData);
            SetPopBtn(itemData);
        }

        public void DisableGrenadeItem()
        {
            if (grenade.parent.activeInHierarchy)
            {
                grenade.parent.SetActive(false);
            }
        }

        public void DisableGrenadeItem(bool enable)
        {
            if (grenade.parent != null)
                grenade.parent.SetActive(enable);
        }

        public override void BuyItem()
        {
            // The IsPurchased check stops a repeat purchase from adding a second id and record;
            // base.BuyItem sets IsPurchased only afterwards.
            if (!itemData.IsPurchased)
            {
                playerData.purchasedGrenadeList.Add(itemData.ItemID);
                GrenadeServerData data = new GrenadeServerData();
                data.id=itemData.ItemID;
                DataManager.instance.playerData.grenadeData.Add(data);
            }
            base.BuyItem();
        }
    }
}
