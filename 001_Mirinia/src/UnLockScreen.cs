/*
 * Popup that, when enabled, takes the items from DataManager's ListOfUnlockItemInBetween and shows
 * them one at a time, moving to the next every timeInterval seconds when there is more than one.
 * Disabling it copies the current rank into the previous rank and posts the profile; the show-me
 * button opens the store screen and closes the popup.
 */
using System.Collections.Generic;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI;
///Here we will pop-up the option Screen To display the data
using UnityEngine;
using UnityEngine.UI;

public class UnLockScreen : MonoBehaviour
{
    public List<StoreScriptableData> listOfUnLockItem;
    public float currentTime;
    public Image itemImage;
    public Text itemName;
    ObjectManager objManager;
    public int currentIndex;
    [SerializeField] EasyTween itemImageEasyTween;
    [SerializeField] EasyTween itemNameEasyTween;
    public float timeInterval = 2f;

    private void OnEnable()
    {
        objManager = DataManager.instance.objectManager;
        listOfUnLockItem = DataManager.instance.ListOfUnlockItemInBetween();
        // With nothing to show, the popup closes itself at once; that still runs OnDisable, so the
        // rank is copied and the profile posted.
        if (listOfUnLockItem.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        currentIndex = 0;
        SetItem(currentIndex);

    }
    private void OnDisable()
    {
        DataManager.instance.playerProfile.PreviousRank = DataManager.instance.playerProfile.CurrentRank;
        DataManager.instance.serverDataManager.PostPlayerProfile();
    }
    private void Update()
    {
        // A single item stays on screen with no timer or re-animation.
        if (listOfUnLockItem.Count <= 1)
        {
            return;
        }
        currentTime += Time.deltaTime;
        if (currentTime >= timeInterval)
        {
            currentTime = 0;
            // Image and name are shrunk to zero scale and their tweens reset before SetItem
            // replays the open animation for the next item.
            itemImage.transform.localScale = Vector3.zero;
            itemImageEasyTween.ChangeSetState(false);
            itemName.transform.localScale = Vector3.zero;
            itemNameEasyTween.ChangeSetState(false);
            currentIndex++;
            // Wraps the index back to the start: with 3 items it goes 0, 1, 2, 0.
            currentIndex %= listOfUnLockItem.Count;
            SetItem(currentIndex);
        }
    }

    void SetItem(int index)
    {
        // The sprite is looked up by the item's ItemName in the store unlock list, while the label
        // uses its display name.
        itemImage.sprite = objManager.GetSprite(TypeOfList.StoreUnlockItems, listOfUnLockItem[index].ItemName);
        itemName.text = listOfUnLockItem[index].ItemDisplatName;
        itemImageEasyTween.OpenCloseObjectAnimation();
        itemImage.gameObject.SetActive(true);
        itemNameEasyTween.OpenCloseObjectAnimation();
        itemName.gameObject.SetActive(true);
    }

    public void OnShowMeClicked()
    {
        ScreenManager.instance.SetScreen(ScreenPanel.STORE_SCREEN, MarketType.NON);
        gameObject.SetActive(false);
    }
}
