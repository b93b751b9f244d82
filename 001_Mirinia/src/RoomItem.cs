/*
 * Displays one Photon room in a room list and forwards clicks on it. SetRoomInfoItem fills the row
 * and caches the RoomInfo that OnPointerClick later checks. ResetRoomItem clears and hides the row
 * so it can be filled again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RoomItem : MonoBehaviour, IPointerClickHandler
{
    public Text gameName;
    public Text mapname;
    public Text playerCount;
    public Text gameMode;
    public Text gamePing;
    public CustomToogle customToogle;

    RoomInfo roomInfoCache;

    public void ResetRoomItem()
    {        
        gameName.text = string.Empty;
        mapname.text = string.Empty;
        playerCount.text = string.Empty;
        gameMode.text = string.Empty;
        gamePing.text = string.Empty;
        gameObject.SetActive(false);
    }

    public void SetRoomInfoItem(RoomInfo roomInfo)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        // Cached so a click can test whether the room is full without being handed the room again.
        roomInfoCache = roomInfo;

        gameName.text = string.Empty + roomInfo.name;
        // e.g. 3 of 8 players shows "3/8".
        playerCount.text = "" + roomInfo.playerCount + "/" + roomInfo.maxPlayers;
        // This is the client's own ping to Photon, so every row shows the same value.
        gamePing.text = string.Empty + PhotonNetwork.GetPing();
        // When MN or GT is absent, that label keeps its earlier text, which is empty if
        // ResetRoomItem ran first.
        if (roomInfo.customProperties.ContainsKey("MN"))
        {
            string mapName = (string)roomInfo.customProperties["MN"];
            mapname.text = string.Empty + mapName;
        }
        if (roomInfo.customProperties.ContainsKey("GT"))
        {
            // GT is expected to be stored as a byte; codes other than the three modes show "NAN".
            byte gameTypeCode = (byte)roomInfo.customProperties["GT"];

            if (gameTypeCode == (byte)MPGameType.DeathMatch)
            {
                gameMode.text = "DeathMatch";
            }
            else if (gameTypeCode == (byte)MPGameType.TeamFlag)
            {
                gameMode.text = "TeamFlag";
            }
            else if (gameTypeCode == (byte)MPGameType.TeamEliminationMatch)
            {
                gameMode.text = "TeamElimination";
            }
            else
            {
                gameMode.text = "NAN";
            }
        }
    }

    public void OnRoomSelected()
    {
        ActionManager.instance.OnRoomSelected(gameName.text);
    }

    public void SetRoomGroup(ToggleGroup parentGroup)
    {
        // Sharing one ToggleGroup across rows lets only one room toggle be on at a time.
        customToogle.group = parentGroup;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A full room, where playerCount has reached maxPlayers, shows a popup instead of being
        // selected; selection passes the displayed room name.
        if (roomInfoCache.playerCount >= roomInfoCache.maxPlayers)
        {
            ActionManager.instance.ShowPopuToUser(PopUpType.MAX_PLAYER_REACHED);
        }
        else
        {
            OnRoomSelected();
        }
    }
}
