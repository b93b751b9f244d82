/*
 * Lets the player cycle through game modes and maps, then join a quick-play room. Joining takes
 * two steps. JoinQuickStartGame asks the energy manager to subtract the cost. The join itself
 * happens only when EnergyManager.OnEnergyAvilable fires with the QuickMatch tag while this popup
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.UI.Screen;

public class QuickMatchPopUp : MonoBehaviour
{

    public GameModeTypes[] gameModes;
    public GameMapTypes[] gameMaps;

    public Text gameModeText;
    /// <summary>
    /// Selection indices are not reset on enable, so reopening the popup shows the last choice.
    /// </summary>
    public int currentGameModeSelected = 0;

    public Text mapText;
    public int currentMapSelected = 0;

    public Text energyReqiredText;
    public PlayerProfile playerProfile;

    private int energyRequiredToPlay = 0;

    public TopMenu topMenu;

    private void OnEnable()
    {
        // Subscribing on enable and removing on disable means a hidden popup never starts a join.
        EnergyManager.OnEnergyAvilable += OnEnergyAvilable;
        InitPannel();
    }
    private void OnDisable()
    {
        EnergyManager.OnEnergyAvilable -= OnEnergyAvilable;
    }

    void InitPannel()
    {
        gameModeText.text = string.Empty + gameModes[currentGameModeSelected].name;
        mapText.text = string.Empty + gameMaps[currentMapSelected].name;
        // The cost is read again on each opening, and this stored value is what JoinQuickStartGame
        // asks to subtract.
        energyRequiredToPlay = topMenu.GetCurrentEnergyRequiredToPlayMatch();
        energyReqiredText.text = string.Empty + energyRequiredToPlay;
    }

    public void SelectPreviousGameMode()
    {
        // Stepping back from the first mode wraps to the last, e.g. with three modes index 0
        // becomes 2.
        if (currentGameModeSelected == 0)
        {
            currentGameModeSelected = gameModes.Length - 1;
        }
        else
        {
            currentGameModeSelected--;
        }
        gameModeText.text = string.Empty + gameModes[currentGameModeSelected].name;
    }

    public void SelectNextGameMode()
    {
        // Stepping forward from the last mode wraps to the first, e.g. with three modes index 2
        // becomes 0.
        if (currentGameModeSelected < gameModes.Length - 1)
        {
            currentGameModeSelected++;
        }
        else
        {
            currentGameModeSelected = 0;
        }
        gameModeText.text = string.Empty + gameModes[currentGameModeSelected].name;
    }

    public void SelectPreviousMap()
    {
        // Maps wrap the same way as modes.
        if (currentMapSelected == 0)
        {
            currentMapSelected = gameMaps.Length - 1;
        }
        else
        {
            currentMapSelected--;
        }
        mapText.text = string.Empty + gameMaps[currentMapSelected].name;
    }

    public void SelectNextMap()
    {
        if (currentMapSelected < gameMaps.Length - 1)
        {
            currentMapSelected++;
        }
        else
        {
            currentMapSelected = 0;
        }
        mapText.text = string.Empty + gameMaps[currentMapSelected].name;
    }

    /// <summary>
    /// When "Join" button in quick match popup is pressed
    /// </summary>
    public void JoinQuickStartGame()
    {
        //check for energy if there is enough energy to play
        topMenu.energyManger.SubstructEnergy(energyRequiredToPlay,EnergyAvilableCallback.QuickMatch);
    }

    void OnEnergyAvilable(EnergyAvilableCallback callbackEnum)
    {
        // The event is shared, so callbacks raised for other purposes are ignored here.
        if (callbackEnum != EnergyAvilableCallback.QuickMatch)
        {
            return;
        }
        // Builds the filter from the current selections; the join request is sent before the
        // loading scene replaces this one.
        QuickJoinProperties quickJoinProperties = new QuickJoinProperties();
        quickJoinProperties.mapName = gameMaps[currentMapSelected].name;
        quickJoinProperties.gameType = gameModes[currentGameModeSelected].gameModeType;
        NetworkManager.instance.JoinRoomUsingQuickPlay(quickJoinProperties);
        SceneManager.LoadScene("LoadingScene");
    }
}
