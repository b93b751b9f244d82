/*
 * Keeps the in-game header up to date: the round timer and the score texts. It reads the timer
 * from MultiplayerServer each frame and the scores from Photon room properties or the player list.
 * PUN calls the OnPhoton methods by name when room or player data changes. Death match refreshes
 * its board on player events. Team modes refresh theirs on room-property changes and on players
 * joining or leaving. Start fills the board once for the current mode.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class GameTimerCanvas : MonoBehaviour
{
    public Text timerText;
    public Text goodTeamName;
    public Text badTeamName;
    public Text goodTeamScore;
    public Text badTeamScore;
    public CanvasManager canvasManager;
    public MultiplayerServer mpServer;
    public MPGameType GameType;

    private void Start()
    {
        if(GameType == MPGameType.DeathMatch)
        {
            UpdateGameScoreBoardDeathMatch();
        }
        else
        {
            UpdateGameScoreBoardTeamMatch();
        }
    }

    private void Update()
    {
        if(mpServer.State == GameState.Running)
        {
            timerText.text = mpServer.TimeLeftString;
        }
        else if(mpServer.State == GameState.GameOver)
        {
            // This runs on every GameOver frame, so the game-over canvas is requested again each
            // frame until the state changes.
            canvasManager.ShowGameOverCanvas();
            timerText.text = "00:00";
        }
    }

    public void OnPausePressed()
    {
        canvasManager.ShowPauseSettingsCanvas();
    }

    void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
        // In death match the board depends only on the player list, so room-property changes are
        // ignored.
        switch( GameType )
        {
            case MPGameType.DeathMatch:

                break;
            case MPGameType.TeamFlag:
            case MPGameType.TeamEliminationMatch:
                UpdateGameScoreBoardTeamMatch();
                break;
        }
    }

    void UpdateGameScoreBoardTeamMatch()
    {
        if( PhotonNetwork.room != null )
        {
            if( PhotonNetwork.room.customProperties.ContainsKey( "GTS" ) )
            {
                // The scores are read as boxed ints, the type MultiplayerServer writes for "GTS"
                // and "BTS". A missing key leaves the previous text in place.
                goodTeamScore.text = string.Empty + ( int )PhotonNetwork.room.customProperties[ "GTS" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "BTS" ) )
            {
                badTeamScore.text = string.Empty + ( int )PhotonNetwork.room.customProperties[ "BTS" ];
            }
        }
    }

    void OnPhotonPlayerPropertiesChanged( object[] playerAndUpdatedProps )
    {
        // Team modes take their scores from room properties, so player-property changes are
        // ignored here.
        switch( GameType )
        {
            case MPGameType.DeathMatch:
                UpdateGameScoreBoardDeathMatch();
                break;
            case MPGameType.TeamFlag:
            case MPGameType.TeamEliminationMatch:
                break;
        }
    }

    void OnPhotonPlayerConnected( PhotonPlayer newPlayer )
    {
        switch( GameType )
        {
            case MPGameType.DeathMatch:
                UpdateGameScoreBoardDeathMatch();
                break;
            case MPGameType.TeamFlag:
            case MPGameType.TeamEliminationMatch:
                UpdateGameScoreBoardTeamMatch();
                break;
        }
    }

    void OnPhotonPlayerDisconnected( PhotonPlayer otherPlayer )
    {
        switch( GameType )
        {
            case MPGameType.DeathMatch:
                UpdateGameScoreBoardDeathMatch();
                break;
            case MPGameType.TeamFlag:
            case MPGameType.TeamEliminationMatch:
                UpdateGameScoreBoardTeamMatch();
                break;
        }
    }

    void UpdateGameScoreBoardDeathMatch()
    {
        // In death match the second score text shows how many players are in the room.
        badTeamScore.text =  string.Empty + PhotonNetwork.playerList.Length;
    }
}
