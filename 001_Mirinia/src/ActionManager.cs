using Mirinia.Smokehead.UI;
using Mirinia.Smokehead.UI.Screen;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Acts for the room list's rows: shows the popups they ask for, and joins the chosen room once its
/// energy is spent.
/// </summary>
public class ActionManager : MonoBehaviour
{
    public static ActionManager instance;

    public CurrencyPopupManager popupManager;
    public TopMenu topMenu;
    private string selectedRoom;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        EnergyManager.OnEnergyAvilable += OnEnergyAvilable;
    }

    void OnDisable()
    {
        EnergyManager.OnEnergyAvilable -= OnEnergyAvilable;
    }

    public void ShowPopuToUser(PopUpType popUpType)
    {
        popupManager.EnablePopup(popUpType);
    }

    /// <summary>
    /// Spends the energy a match costs; the room is joined when the energy is spent.
    /// </summary>
    public void OnRoomSelected(string roomName)
    {
        selectedRoom = roomName;
        topMenu.energyManger.SubstructEnergy(topMenu.GetCurrentEnergyRequiredToPlayMatch(), EnergyAvilableCallback.ActionManager);
    }

    void OnEnergyAvilable(EnergyAvilableCallback callback)
    {
        if (callback != EnergyAvilableCallback.ActionManager)
            return;
        PhotonNetwork.JoinRoom(selectedRoom);
        SceneManager.LoadScene("LoadingScene");
    }
}
