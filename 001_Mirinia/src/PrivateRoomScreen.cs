/*
 * Lets the player join a private room by typing its name, and shows the energy cost read from
 * TopMenu each time the screen opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Mirinia.Smokehead.UI.Screen;

public class PrivateRoomScreen : MonoBehaviour {

    public InputField privateRoomName;
    private int energyRequiredToPlay = 0;
    public TopMenu topMenu;
    public Text energyReqiredText;

    private void OnEnable()
    {
        energyRequiredToPlay = topMenu.GetCurrentEnergyRequiredToPlayMatch();
        energyReqiredText.text = string.Empty + energyRequiredToPlay;
    }

    public void OnRoomJoinPressed()
    {
        string roomName = privateRoomName.text;
        // An empty name does nothing; otherwise the loading scene is loaded, then the join is
        // requested.
        if (roomName.Length != 0)
        {
            SceneManager.LoadScene("LoadingScene");
            PhotonNetwork.JoinRoom(roomName);
        }
    }
}
