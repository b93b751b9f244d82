/*
 * Runs a loading scene between the profile screen and a networked map. Start resets the time scale
 * and waits for Photon to disconnect, which sends the player back to the PlayerProfile scene. When
 * the Photon room-joined callback fires, the local player becomes a spectator and the map index
 * from the room's properties is loaded. Nothing loads if the room lacks the MI property.
 */
using UnityEngine;
using System.Collections;
using Mirinia.Smokehead.UI;
using Mirinia.Smokehead;

public class LoadingMapScene : MonoBehaviour {

	public CurrencyPopupManager popUpManager;

	[SerializeField]
	CurrentGame currentGame;
	// Use this for initialization
	void Start () {
		if (Time.timeScale != 1) {
			Time.timeScale = 1f;
		}
		SwitchLevelOnDisconenct ();
	}

	void OnJoinedRoom()
	{
		LoadPhotonScene ();
	}

	public void SwitchLevelOnDisconenct()
	{
		StartCoroutine (DoSwitchLevel ());
	}
	
	IEnumerator DoSwitchLevel()
	{
		while (PhotonNetwork.connected)
		{
			yield return null;
		}
		NetworkManager.instance.networkMesages = NetworkMessages.Disconnect;
		Application.LoadLevel ("PlayerProfile");
	}

	public void LoadPhotonScene()
	{
		PhotonNetwork.player.SetPlayerTeam(PlayerExtension.Team.spectrator);
		if(PhotonNetwork.room !=null)
		{
			if(PhotonNetwork.room.customProperties.ContainsKey("MI"))
			{
				string mapIndex = (string)PhotonNetwork.room.customProperties["MI"];
				string mapName = (string)PhotonNetwork.room.customProperties["MN"];
				currentGame.SetMapName (mapName);
				PhotonNetwork.LoadLevel(mapIndex);
			}
		}
	}

	void OnPhotonJoinRoomFailed()
	{
		popUpManager.EnablePopup (PopUpType.ROOM_JOIN_FAILED);
	}
}
