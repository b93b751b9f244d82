/*
 * Acts as a loading step: it sends the player back to scene 0 when Photon is not connected.
 * Otherwise, three seconds after Start, it names the local player, puts them on the spectator team
 * and loads the map scene named by the room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoading : MonoBehaviour
{
    private void Awake()
    {
        if(PhotonNetwork.connected == false)
        {
            SceneManager.LoadScene( 0 );
        }
    }

    private void Start()
    {
        // The method is called by its name as a string, so renaming LoadPhotonScene breaks this
        // delayed call.
        Invoke( "LoadPhotonScene", 3.0f );
    }

    public void LoadPhotonScene()
    {
        // Time.time makes the name differ by load moment, e.g. "Player3.02".
        PhotonNetwork.player.name = "Player" + Time.time;
        PhotonNetwork.player.SetPlayerTeam( PlayerExtension.Team.spectrator );

        if( PhotonNetwork.room != null )
        {
            // "MI" names the map's scene, as LoadingMapScene reads it. Without it, no level is loaded.
            if( PhotonNetwork.room.customProperties.ContainsKey( "MI" ) )
            {
                string selectedMap = ( string )PhotonNetwork.room.customProperties[ "MI" ];             
                PhotonNetwork.LoadLevel( selectedMap );
            }
        }
    }    
}
