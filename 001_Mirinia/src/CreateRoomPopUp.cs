/*
 * Runs a room-creation popup with three selectors: game mode, max players and room type. Each
 * selector steps through its serialized array and wraps around at the ends, updates its label, and
 * rebuilds roomProperties through SetCreateRoomOptions. OnEnable subscribes to the energy event,
 * shows the energy cost from topMenu, makes sure roomProperties exists, then refreshes the labels,
 * the visible map panel and the properties, in that order. CreateOrJoinRoom only asks the energy
 * manager to subtract energy. The room is created later, in OnEnergyAvilable, when the CreateRoom
 * callback comes back.
 */
using System.Collections.Generic;
using Mirinia.Smokehead.UI;
using Mirinia.Smokehead.UI.Screen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreateRoomPopUp : MonoBehaviour
{
    /// <summary>
    /// Also indexes mapTypes in SetCreateRoomOptions and EnableCurrentMapType, so mapTypes needs at
    /// least as many entries as gameModes.
    /// </summary>
    int currentGameMode;//index of gameModes array
    public GameModeTypes[] gameModes = new GameModeTypes[3];//Lists all the game modes
    public Text gameModeText;

    /// <summary>
    /// This is an index into maxPlayers, not a player count; 4 picks the fifth entry of the default
    /// five-element array.
    /// </summary>
    int currentMaxPlayers = 4;
    public int[] maxPlayers = new int[5];

    public Text maxPlayersText;

    /// <summary>
    /// The room-type selectors only flip between 0 and 1, so only the first two entries of roomType
    /// are ever reached.
    /// </summary>
    int currentRoomType;
    public RoomTypes[] roomType = new RoomTypes[2]; //Lists all the room types
    public Text roomTypeText;

    [SerializeField]
    public RoomProperties roomProperties;

    public InputField roomNameInputField;
    public List<MapsInfoSelector> mapTypes;
    public Text energyReqiredText;

    int energyRequiredToPlay;
    public TopMenu topMenu;


    [SerializeField]
    CurrencyPopupManager popupManager;

    void OnEnable()
    {
        EnergyManager.OnEnergyAvilable += OnEnergyAvilable;
        // The energy cost is read again every time the popup opens, so it follows whatever topMenu
        // currently reports.
        energyRequiredToPlay = topMenu.GetCurrentEnergyRequiredToPlayMatch();
        energyReqiredText.text = string.Empty + energyRequiredToPlay;
        // SetCreateRoomOptions writes into this object, so it has to exist before the first
        // refresh below.
        if (roomProperties == null)
        {
            roomProperties = new RoomProperties();
        }

        InitCreateRoomPopUp();
        EnableCurrentMapType(currentGameMode);
        SetCreateRoomOptions();

    }
	
    void OnDisable()
    {
        // Without this, a hidden popup would still react to energy events and could create a room.
        EnergyManager.OnEnergyAvilable -= OnEnergyAvilable;
    }
    void InitCreateRoomPopUp()
    {
        gameModeText.text = string.Empty + gameModes[currentGameMode].name;
        maxPlayersText.text = string.Empty + maxPlayers[currentMaxPlayers];
        roomTypeText.text = string.Empty + roomType[currentRoomType].name;
    }

    public void SetCreateRoomOptions()
    {
        roomProperties.roomName = roomNameInputField.text;
        // The cast to byte keeps only the low eight bits, so entries above 255 wrap around.
        roomProperties.maxNumberOfPlayers = (byte)maxPlayers[currentMaxPlayers];
        // The region is read fresh on every rebuild, so a region changed elsewhere is picked up by
        // the next selector change or by room creation.
        roomProperties.region = NetworkManager.instance.regionSelected;
        roomProperties.isPrivate = roomType[currentRoomType].value;
        // The map comes from the selector panel that belongs to the current game mode, not from a
        // separate index.
        roomProperties.mapIndex = mapTypes[currentGameMode].currentMapInfo.mapIndex;
        roomProperties.mapName = mapTypes[currentGameMode].currentMapInfo.mapName;
        roomProperties.maxRoomLevel = 0;
        roomProperties.minRoomLevel = 0;
        roomProperties.gameType = gameModes[currentGameMode].gameModeType;
    }

    /// <summary>
    /// This keeps the name current as editing ends; room creation still re-reads the field through
    /// SetCreateRoomOptions.
    /// </summary>
    public void OnRoomNameInputFinished()
    {
        roomProperties.roomName = roomNameInputField.text;
    }

    /// <summary>
    /// Wraps backwards: with three modes, index 0 goes to 2.
    /// </summary>
    public void SelectPreviousGameMode()
    {
        if (currentGameMode == 0)
        {
            currentGameMode = gameModes.Length - 1;
        }
        else
        {
            currentGameMode = currentGameMode - 1;
        }
        gameModeText.text = string.Empty + gameModes[currentGameMode].name;
        EnableCurrentMapType(currentGameMode);
        SetCreateRoomOptions();
    }

    /// <summary>
    /// Wraps forwards: with three modes, index 2 goes to 0.
    /// </summary>
    public void SelectNextGameMode()
    {
        if (currentGameMode < gameModes.Length - 1)
        {
            currentGameMode = currentGameMode + 1;
        }
        else
        {
            currentGameMode = 0;
        }
        gameModeText.text = string.Empty + gameModes[currentGameMode].name;
        EnableCurrentMapType(currentGameMode);
        SetCreateRoomOptions();
    }

    /// <summary>
    /// With five entries, index 0 goes to 4.
    /// </summary>
    public void SelectPreviousMaxPlayers()
    {
        if (currentMaxPlayers == 0)
        {
            currentMaxPlayers = maxPlayers.Length - 1;
        }
        else
        {
            currentMaxPlayers = currentMaxPlayers - 1;
        }
        maxPlayersText.text = string.Empty + maxPlayers[currentMaxPlayers];
        SetCreateRoomOptions();
    }

    public void SelectNextMaxPlayers()
    {
        if (currentMaxPlayers < maxPlayers.Length - 1)
        {
            currentMaxPlayers = currentMaxPlayers + 1;
        }
        else
        {
            currentMaxPlayers = 0;
        }
        maxPlayersText.text = string.Empty + maxPlayers[currentMaxPlayers];
        SetCreateRoomOptions();
    }

    /// <summary>
    /// With only two room types, previous and next are the same flip.
    /// </summary>
    public void SelectPreviousRoomType()
    {
        currentRoomType = currentRoomType == 0 ? 1 : 0;
        roomTypeText.text = string.Empty + roomType[currentRoomType].name;
        SetCreateRoomOptions();
    }

    public void SelectNextRoomType()
    {
        currentRoomType = currentRoomType == 0 ? 1 : 0;
        roomTypeText.text = string.Empty + roomType[currentRoomType].name;
        SetCreateRoomOptions();
    }

    /// <summary>
    /// A name that is empty or only whitespace shows the INVALID_MAP_NAME popup and spends no
    /// energy. Otherwise energy is requested with the CreateRoom tag, and creation continues in
    /// OnEnergyAvilable.
    /// </summary>
    public void CreateOrJoinRoom()
    {
        string roomName = roomNameInputField.text.Trim();
        if (roomName.Length == 0)
        {
            popupManager.EnablePopup(PopUpType.INVALID_MAP_NAME);
        }
        else
        {
            topMenu.energyManger.SubstructEnergy(energyRequiredToPlay, EnergyAvilableCallback.CreateRoom);
        }
    }

    /// <summary>
    /// Energy callbacks tagged for any other purpose are ignored. The trimmed name is checked
    /// again, and the room name sent is the untrimmed field text.
    /// </summary>
    void OnEnergyAvilable(EnergyAvilableCallback callbackEnum)
    {
        if (callbackEnum != EnergyAvilableCallback.CreateRoom)
        {
            return;
        }
        string roomName = roomNameInputField.text.Trim();
        if (roomName.Length != 0)
        {
            SetCreateRoomOptions();
            NetworkManager.instance.CreateNewRoom(roomProperties);
            // The loading scene is loaded straight after the create request, by scene name.
            SceneManager.LoadScene("LoadingScene");
        }
    }

    /// <summary>
    /// Only the entry at mapIndex is activated; an index past the list's end leaves every entry
    /// inactive.
    /// </summary>
    void EnableCurrentMapType(int mapIndex)
    {
        for (int i = 0; i < mapTypes.Count; i++)
        {
            if (i == mapIndex)
            {
                mapTypes[i].gameObject.SetActive(true);
            }
            else
            {
                mapTypes[i].gameObject.SetActive(false);
            }

        }
    }

}
