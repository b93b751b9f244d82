/*
 * Fills a room list from NetworkManager.FindRoomsToPlay, with one RoomItem per room under
 * roomItemParent. Items are kept in mRoomItems and reused: existing ones are refilled, and new
 * ones are created only when the list is longer than the pool. OnEnable refreshes the list and
 * shows the energy cost; OnReceivedRoomListUpdate resets every item before refreshing. The connect
 * button is hidden on each refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.UI.Screen;
using System.Collections.Generic;

public class GameListPopUp : MonoBehaviour
{
    RoomInfo[] updateRoomInfos;
    public GameObject roomItem;
    public Transform roomItemParent;
    /// <summary>
    /// The pool only grows; items are reset but never removed here.
    /// </summary>
    List<RoomItem> mRoomItems = new List<RoomItem>();
    int roomSelected;
    public Text energyReqiredText;
    int energyRequiredToPlay;
    public TopMenu topMenu;
    public GameObject connectButton;
    public ToggleGroup groupForItems;

    void OnEnable()
    {
        RefereshRoomList();
        energyRequiredToPlay = topMenu.GetCurrentEnergyRequiredToPlayMatch();
        energyReqiredText.text = string.Empty + energyRequiredToPlay;

    }

    /// <summary>
    /// Items past the new list's length are left in their reset state.
    /// </summary>
    void OnReceivedRoomListUpdate()
    {
        ResetAllInfo();
        RefereshRoomList();
    }

    void OnDisable()
    {
        ResetAllInfo();
    }

    void ResetAllInfo()
    {
        for (int i = 0; i < mRoomItems.Count; i++)
        {
            mRoomItems[i].ResetRoomItem();
        }
    }

    void RefereshRoomList()
    {
        updateRoomInfos = NetworkManager.instance.FindRoomsToPlay();
        connectButton.SetActive(false);
        if (updateRoomInfos != null)
        {
            for (int i = 0; i < updateRoomInfos.Length; i++)
            {
                // With 3 pooled items and 5 rooms, indexes 0–2 are refilled and 3–4 are created.
                if (mRoomItems.Count <= i)
                {
                    AddNewRoomItem(updateRoomInfos[i]);
                }
                else
                {
                    RefereshRoomList(updateRoomInfos[i], i);
                }
            }
        }
    }

    public void AddNewRoomItem(RoomInfo roomInfo)
    {
        GameObject newRoomItem = Instantiate(roomItem, new Vector3(1, 1, 1), Quaternion.identity);
        newRoomItem.transform.SetParent(roomItemParent);
        // Scale is reset after parenting, because SetParent keeps the world scale and would
        // otherwise change the local scale.
        newRoomItem.transform.localScale = new Vector3(1, 1, 1);
        RoomItem item = newRoomItem.GetComponent<RoomItem>();
        item.SetRoomInfoItem(roomInfo);
        // All items share one ToggleGroup.
        item.SetRoomGroup(groupForItems);
        mRoomItems.Add(item);
    }

    /// <summary>
    /// Overload that refills a single pooled item at index.
    /// </summary>
    public void RefereshRoomList(RoomInfo roomInfo, int index)
    {
        mRoomItems[index].SetRoomInfoItem(roomInfo);
    }
}
