/*
 * Holds the ready, join, blood and respawn screens plus links to the canvas manager and server,
 * and hides the ready screen once play can start.
 */
using UnityEngine;

public class GameInfoCanvas : MonoBehaviour
{
	public GameObject readyScreeen;
	public GameObject joinGameScreen;
	public CanvasManager canvasManager;
	public MultiplayerServer mpServer;   
    [SerializeField]
    private GameObject bloodSpriteGameObject, respawnScreen;

	public void OnGameReadyToPlay()
	{
		readyScreeen.SetActive (false);
	}

	public void OnJoinGameForDeathMatch()
	{

	}

	public void OnJoinGameForDeathMatch(int index)
	{

	}

	public void OnJoinGameForTeamEliminationMatch(int team)
	{

	}

	public void OnJoinGameForTeamIntelMatch(int team)
	{

	}

    /// <summary>
    /// Maps a ScreenType to its GameObject and sets that object's active state; a ScreenType with
    /// no case here changes nothing.
    /// </summary>
    private void EnableScreen(ScreenType screenType, bool isEnable)
    {
        switch(screenType)
        {
            case ScreenType.Blood:
                bloodSpriteGameObject.SetActive(isEnable);
                break;
            case ScreenType.Respawn:
                respawnScreen.SetActive(isEnable);
                break;
        }
    }
}
