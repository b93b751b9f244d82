/*
 * Runs the round state machine for a Photon room. The shared round data lives in room custom
 * properties: "GT" game type, "GS" state, "RS" round start in Photon time, and "GTS"/"BTS" team
 * scores. The master client writes these properties, and every client reads them back. OnAwake
 * reads the room's properties, and OnStart lets the master initialise them. Each join or
 * player-property change recounts the teams. On the master, that recount may schedule
 * RespawnMasterClient, which starts a round and sets every client Running through an RPC. OnUpdate
 * counts a round down against TimeLimit, switches to GameOver, then waits GameTimeOut real seconds
 * before the master restarts.
 */
using Mirinia.Smokehead.GamePlayUI;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Random = System.Random;

/// <summary>
/// Per-match settings serialized in the inspector. TimeLimit is the round length in seconds,
/// checked by IsRoundFinished. The two maximums are only returned by the getters further down.
/// </summary>
[ System.Serializable ]
public class GameInfo
{
    public int TimerSpawn = 3;
    public float TimeLimit = 10f;
    public float MaximumTimeWithoutSpawn = 300f;
    public float MaximumTimeWithoutUserInput = 300f;
}

public class MultiplayerServer : GameBasic
{
    [ SerializeField ]
    public GameInfo GameSetup = new GameInfo();

    /// <summary>
    /// Set from the room's "GT" property when the object wakes. Without that key it keeps the
    /// enum's default value.
    /// </summary>
    public MPGameType GameType
    {
        get;
        set;
    }

    /// <summary>
    /// State is held per client. In this class it changes from "GS" at wake, from OnUpdate at round
    /// end and from the two RPCs, not from later "GS" changes.
    /// </summary>
    public GameState State
    {
        get
        {
            return m_State;
        }
        set
        {
            m_State = value;
        }
    }

    [ SerializeField ]
    private GameState m_State;

    /// <summary>
    /// Uses Photon's shared clock (PhotonNetwork.time), so every client computes the same elapsed
    /// round time from the same "RS" value.
    /// </summary>
    public double RoundStartTime
    {
        get;
        private set;
    }

    /// <summary>
    /// These four counts are rebuilt from scratch by SetUpTotalPlayersItem.
    /// </summary>
    public int TotalSpectrators;
    public int TotalGoodPlayers;
    public int TotalBadPlayers;
    public int TotalNonePlayers;

    /// <summary>
    /// Real seconds spent in GameOver. It is reset by the two RPCs below and by the master's restart.
    /// </summary>
    public float m_EndRoundTime;
    /// <summary>
    /// Holds the real time at the end of the previous OnUpdate, which gives the GameOver branch its
    /// per-frame delta.
    /// </summary>
    public float m_LastRealTime;

    /// <summary>
    /// Cached from "GTS" whenever the team modes process a room-property change.
    /// </summary>
    private int goodTeamScore;
    public int GoodTeamScore
    {
        get
        {
            return goodTeamScore;
        }
    }

    private int badTeamScore;
    public int BadTeamScore
    {
        get
        {
            return badTeamScore;
        }
    }

    /// <summary>
    /// Real seconds in GameOver before the master restarts the round.
    /// </summary>
    public float GameTimeOut = 30.0f;

    /// <summary>
    /// Seconds since RoundStartTime, written only while Running. IsRoundFinished compares it with
    /// TimeLimit.
    /// </summary>
    private double timePassed;

    private GameZoneMP gameZoneMP;

    /// <summary>
    /// Formatted by SetTimeLeftString and shown by the timer canvas.
    /// </summary>
    public string TimeLeftString;
    public PhotonView photonView;

    public void OnAwake()
    {
        // A GameObject tagged "SpawnPoint" that has a GameZoneMP must exist when this runs.
        gameZoneMP = GameObject.FindGameObjectWithTag( "SpawnPoint" ).GetComponent<GameZoneMP>();
        // Waiting is set first, so a room that already carries "GS" overrides it in the next call.
        State = GameState.Waiting;
        GetInitalRoomPropeties();
    }

    public void OnStart()
    {
        // Only the master writes the starting properties. Other clients receive them through the
        // room-property callback.
        if( PhotonNetwork.isMasterClient )
        {
            InitGameCustomProperties();
        }
    }

    public void OnUpdate()
    {
        switch( State )
        {
            case GameState.Running:

                // All three modes do the same thing. Finishing is checked before timePassed is
                // refreshed, so GameOver starts one update after the limit is reached.
                switch( GameType )
                {
                    case MPGameType.DeathMatch:
                        {
                            if( IsRoundFinished() )
                            {
                                State = GameState.GameOver;
                                GameManager.instance.GameOver();
                            }
                            else
                            {
                                // With RS = 1000.0 and Photon time 1004.5, timePassed is 4.5.
                                timePassed = PhotonNetwork.time - RoundStartTime;
                                SetTimeLeftString( timePassed );
                            }
                        }
                        break;
                    case MPGameType.TeamEliminationMatch:
                        {
                            if( IsRoundFinished() )
                            {
                                State = GameState.GameOver;
                                GameManager.instance.GameOver();
                            }
                            else
                            {
                                timePassed = PhotonNetwork.time - RoundStartTime;
                                SetTimeLeftString( timePassed );
                            }
                        }
                        break;
                    case MPGameType.TeamFlag:
                        {
                            if( IsRoundFinished() )
                            {
                                State = GameState.GameOver;
                                GameManager.instance.GameOver();
                            }
                            else
                            {
                                timePassed = PhotonNetwork.time - RoundStartTime;
                                SetTimeLeftString( timePassed );
                            }
                        }
                        break;
                }
                break;
            case GameState.GameOver:
                {
                    // Real time is used here, not Photon time. Because m_LastRealTime is refreshed
                    // on every update, each pass adds about one frame's time.
                    m_EndRoundTime += Time.realtimeSinceStartup - m_LastRealTime;
                    // Non-master clients only count. They leave GameOver when the
                    // RestartAllClients RPC arrives.
                    if( m_EndRoundTime > GameTimeOut && PhotonNetwork.isMasterClient )
                    //when time is over restart
                    {
                        RestartRound();
                    }
                }
                break;
            default:
                break;
        }
        // This runs in every state, so the first GameOver pass adds only one frame's time and not
        // the time since the game started.
        m_LastRealTime = Time.realtimeSinceStartup;
    }

    #region GameState
    /// <summary>
    /// Update the GameState
    /// </summary>
    private void UpdateDeathMatchGameState()
    {
        // Only the Waiting case acts. The other states are handled in OnUpdate and by the RPCs.
        switch( State )
        {
            case GameState.Waiting:
                {
                    // Players on no team count here. At least two are needed before a round
                    // starts.
                    // Once scheduled, later joins and property changes wait for the same start.
                    if( TotalNonePlayers >= 2 && !IsInvoking( "RespawnMasterClient" ) )
                    {
                        Invoke( "RespawnMasterClient", 2f );
                    }
                }
                break;
            case GameState.Running:
                {
                }
                break;
            case GameState.GameOver:
                {
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Update the GameState
    /// </summary>
    private void UpdateTeamEliminationMatchGameState()
    {
        switch( State )
        {
            case GameState.Waiting:
                {
                    // The team modes use the same scheduling as death match, but need at least one
                    // good player and one bad player.
                    if( TotalBadPlayers >= 1 && TotalGoodPlayers >= 1 && !IsInvoking( "RespawnMasterClient" ) )
                    {
                        Invoke( "RespawnMasterClient", 2f );
                    }
                }
                break;
            case GameState.Running:
                {
                }
                break;
            case GameState.GameOver:
                {
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Update the GameState
    /// </summary>
    private void UpdateTeamFlagMatchGameState()
    {
        switch( State )
        {
            case GameState.Waiting:
                {
                    if( TotalBadPlayers >= 1 && TotalGoodPlayers >= 1 && !IsInvoking( "RespawnMasterClient" ) )
                    {
                        Invoke( "RespawnMasterClient", 2f );
                    }
                }
                break;
            case GameState.Running:
                {

                }
                break;
            case GameState.GameOver:
                {
                }
                break;
            default:
                break;
        }
    }

    #endregion GameState
    /// <summary>
    /// Initialized Game Zone Custom Item
    /// </summary>
    private void InitGameCustomProperties()
    {
        // Puts the room in Waiting with both scores at 0 and the round start set to the current
        // Photon time.
        ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
        props.Add( "GS", GameState.Waiting );
        props.Add( "RS", PhotonNetwork.time );
        props.Add( "GTS", 0 );
        props.Add( "BTS", 0 );
        // Photon shares these values with every client in the room.
        PhotonNetwork.room.SetCustomProperties( props );
    }

    /// <summary>
    /// Gets the initial room propeties on connection
    /// </summary>
    private void GetInitalRoomPropeties()
    {
        // Get the Initial Properties
        if( PhotonNetwork.room != null )
        {
            // The game type is read only here in this class, so it stays fixed for this object's
            // life.
            if( PhotonNetwork.room.customProperties.ContainsKey( "GT" ) )
            {
                GameType = ( MPGameType )( byte )PhotonNetwork.room.customProperties[ "GT" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "GS" ) )
            {
                // The stored value is unboxed as a byte before it becomes a GameState.
                State = ( GameState )( byte )PhotonNetwork.room.customProperties[ "GS" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "RS" ) )
            {
                // A client joining in the middle of a round picks up the running round's start
                // time here.
                RoundStartTime = ( double )PhotonNetwork.room.customProperties[ "RS" ];
            }
        }
    }

    public override void OnPlayerConnectedInGame( PhotonPlayer newPlayer )
    {
        // Every client recounts. Only the master decides whether a round can be scheduled.
        SetUpTotalPlayersItem();

        if( PhotonNetwork.isMasterClient )
        {
            switch( GameType )
            {
                case MPGameType.DeathMatch:
                    UpdateDeathMatchGameState();
                    break;
                case MPGameType.TeamEliminationMatch:
                    UpdateTeamEliminationMatchGameState();
                    break;
                case MPGameType.TeamFlag:
                    UpdateTeamFlagMatchGameState();
                    break;
                case MPGameType.Any:
                default:
                    break;
            }
        }
    }

    public override void OnPlayerDisconnectedFromGame( PhotonPlayer otherPlayer )
    {
        // Leaving only recounts players. State is not changed here.
        SetUpTotalPlayersItem();
    }

    public override void OnPlayerPropertiesChangedInGame( object[] playerAndUpdatedProps )
    {
        SetUpTotalPlayersItem();
        if( PhotonNetwork.isMasterClient )
        {
            switch( GameType )
            {
                case MPGameType.DeathMatch:
                    UpdateDeathMatchGameState();
                    break;
                case MPGameType.TeamEliminationMatch:
                    UpdateTeamEliminationMatchGameState();
                    break;
                case MPGameType.TeamFlag:
                    UpdateTeamFlagMatchGameState();
                    break;
                case MPGameType.Any:
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// This Method gives abstarction of Class and  passes the propethes onto other method for specific matchpay
    /// </summary>
    /// <param name="propertiesThatChanged"></param>
    public override void OnCustomRoomPropertiesChanged( ExitGames.Client.Photon.Hashtable propertiesThatChanged )
    {
        // Both team modes read the same three keys. Death match reads only the round start.
        switch( GameType )
        {
            case MPGameType.DeathMatch:
                UpdateDeathMatchProperties();
                break;
            case MPGameType.TeamEliminationMatch:
                UpdateTeamDeathMatchProperties();
                break;
            case MPGameType.TeamFlag:
                UpdateZonalControllMatchProperties();
                break;
        }
    }

    #region GameActions
    /// <summary>
    /// Called by Invoke two seconds after the player requirement is met.
    /// </summary>
    private void RespawnMasterClient()
    {
        // Starts a round: zero scores, a fresh start time and Running. Then it respawns the
        // master's player locally and sends the RPC through the server, so the master runs it too.
        ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
        props.Add( "GTS", 0 );
        props.Add( "BTS", 0 );
        props.Add( "RS", PhotonNetwork.time );
        props.Add( "GS", GameState.Running );
        PhotonNetwork.room.SetCustomProperties( props );
        GameManager.instance.playerController.RespawnMasterClient();
        photonView.RPC( "OnRespawnMasterClient", PhotonTargets.AllViaServer );
    }

    /// <summary>
    /// Restart Game Round
    /// </summary>
    private void RestartRound()
    {
        // Writes the same values as RespawnMasterClient, but its RPC also raises the GAME_RESTART
        // UI event on each client.
        ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();
        props.Add( "GTS", 0 );
        props.Add( "BTS", 0 );
        props.Add( "RS", PhotonNetwork.time );
        props.Add( "GS", GameState.Running );
        PhotonNetwork.room.SetCustomProperties( props );
        photonView.RPC( "RestartAllClients", PhotonTargets.AllViaServer );
        // The countdown starts again here, so the restart is sent once while its RPC is on the way.
        m_EndRoundTime = 0;
    }

    /// <summary>
    /// gameZoneMP must actually be a GameZoneIntelMatch, or the cast throws.
    /// </summary>
    public void OnGameOverFlagMatch()
    {
        ( ( GameZoneIntelMatch )gameZoneMP ).OnGameOver();
    }

    [ PunRPC ]
    public void RestartAllClients()
    {
        State = GameState.Running;
        timePassed = 0;
        m_EndRoundTime = 0;
        GameManager.instance.InvokeEvent( UIActionType.GAME_RESTART, null );
    }

    [ PunRPC ]
    private void OnRespawnMasterClient()
    {
        State = GameState.Running;
        timePassed = 0;
        m_EndRoundTime = 0;
    }
    #endregion GameActions   

    #region Update UI
    /// <summary>
    /// Updates TeamDeathMatch Properties
    /// </summary>
    private void UpdateTeamDeathMatchProperties()
    {
        if( PhotonNetwork.room != null )
        {
            if( PhotonNetwork.room.customProperties.ContainsKey( "GTS" ) )
            {
                // Scores are unboxed as int, the type the master writes.
                goodTeamScore = ( int )PhotonNetwork.room.customProperties[ "GTS" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "BTS" ) )
            {
                badTeamScore = ( int )PhotonNetwork.room.customProperties[ "BTS" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "RS" ) )
            {
                RoundStartTime = ( double )PhotonNetwork.room.customProperties[ "RS" ];                
            }
        }
    }

    /// <summary>
    /// Updates ZonalControll Matches Properties
    /// </summary>
    public void UpdateZonalControllMatchProperties()
    {
        if( PhotonNetwork.room != null )
        {
            if( PhotonNetwork.room.customProperties.ContainsKey( "GTS" ) )
            {
                goodTeamScore = (int)PhotonNetwork.room.customProperties[ "GTS" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "BTS" ) )
            {
                badTeamScore = ( int )PhotonNetwork.room.customProperties[ "BTS" ];
            }

            if( PhotonNetwork.room.customProperties.ContainsKey( "RS" ) )
            {
                RoundStartTime = ( double )PhotonNetwork.room.customProperties[ "RS" ];               
            }                      
        }
    }
    #endregion Update UI

    #region GamestateMethods
    /// <summary>
    /// Reads timePassed from the latest Running update. It is 0 after a start or restart, so a new
    /// round is not finished at once.
    /// </summary>
    public bool IsRoundFinished()
    {
        return ( ( timePassed >= GameSetup.TimeLimit ) );
    }

    /// <summary>
    /// Updates DeathMatch Custom Room Properties
    /// </summary>
    public void UpdateDeathMatchProperties()
    {
        // Death match keeps no team scores, so only the round start is refreshed.
        if( PhotonNetwork.room != null )
        {
            if( PhotonNetwork.room.customProperties.ContainsKey( "RS" ) )
            {
                RoundStartTime = ( double )PhotonNetwork.room.customProperties[ "RS" ];             
            }
        }
    }      

    #endregion GamestateMethods

    #region PlayerMethods   

    /// <summary>
    /// Sets up total players item.
    /// </summary>
    public void SetUpTotalPlayersItem()
    {
        // All counts are zeroed first, so each call reflects the current player list. Each player
        // lands in exactly one bucket.
        TotalGoodPlayers = 0;
        TotalBadPlayers = 0;
        TotalSpectrators = 0;
        TotalNonePlayers = 0;
        for( int i = 0; i < PhotonNetwork.playerList.Length; i++ )
        {
            if( PhotonNetwork.playerList[ i ].GetPlayerTeam() == PlayerExtension.Team.good )
            {
                TotalGoodPlayers += 1;
            }
            else if( PhotonNetwork.playerList[ i ].GetPlayerTeam() == PlayerExtension.Team.bad )
            {
                TotalBadPlayers += 1;
            }
            else if( PhotonNetwork.playerList[ i ].GetPlayerTeam() == PlayerExtension.Team.spectrator )
            {
                TotalSpectrators += 1;
            }
            else //for custom matches
            {
                // Any team other than good, bad or spectator counts here. For example, players
                // good, good and one unassigned give 2, 0, 0, 1.
                TotalNonePlayers += 1;
            }
        }
    }

    #endregion PlayerMethods

    #region UI Update
    public float GetMaxAllowedTimeWithoutRespawn()
    {
        return GameSetup.MaximumTimeWithoutSpawn;
    }

    public float GetMaxAllowedTimeWithoutUserInput()
    {
        return GameSetup.MaximumTimeWithoutUserInput;
    }

    public void SetTimeLeftString(double timePassed)
    {
        // With TimeLimit 300 and 174.5 passed, 125.5 is left: minutes 2, seconds 5, which gives
        // "2:05". A negative remainder clamps to "0:00".
        double timeLeft = GameSetup.TimeLimit - timePassed;
        int minutes = Mathf.FloorToInt( ( float )timeLeft / 60 );
        int seconds = Mathf.FloorToInt( ( float )timeLeft ) % 60;
        minutes = ( minutes >= 0 ) ? minutes : 0;
        seconds = ( seconds >= 0 ) ? seconds : 0;
        TimeLeftString = ( ( minutes.ToString() ) + ":" + ( seconds.ToString( "00" ) ) );
    }
    public string GetRoundRestartTimer()
    {      
        // With GameTimeOut 30 and 12.3 seconds spent in GameOver, 17.7 is left, which gives
        // "0:17".
        double timeLeft = GameTimeOut - m_EndRoundTime;
        int minutes = Mathf.FloorToInt( ( float )timeLeft / 60 );
        int seconds = Mathf.FloorToInt( ( float )timeLeft ) % 60;
        minutes = ( minutes >= 0 ) ? minutes : 0;
        seconds = ( seconds >= 0 ) ? seconds : 0;
        return ( ( minutes.ToString() ) + ":" + ( seconds.ToString( "00" ) ) );
    }

    #endregion UI Update

    /// <summary>
    /// Holds the zone found in OnAwake. It is null before OnAwake runs.
    /// </summary>
    public GameZoneMP GameZoneMP
    {
        get
        {
            return gameZoneMP;
        }
    }
}
