/*
 * Runs one multiplayer match scene over Photon. It tracks connected players per team and spawns
 * and respawns the local player for death-match, team-elimination or flag games. It switches UI
 * panels in response to button events and records kills, deaths, score, rank and play time in the
 * player profile. Awake leaves for the registration scene when Photon is not connected, and Start
 * builds the player, mission, achievement and data managers in dependency order. A coroutine then
 * waits for the connection to drop and loads the profile scene. UI actions arrive through
 * InvokeEvent, typically ready, team select, tap to play, then respawn, pause or exit, while
 * Photon callbacks rebuild the shared static per-team lists.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.Stats;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.ObjectPool;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameManager : GameBasic
{
    /// <summary>
    /// Set by the PAUSE action and cleared by RESUME; while true, player connect, disconnect and
    /// property changes also refresh the pause panel's player list.
    /// </summary>
    [NonSerialized]
    public bool isGamePaused;
    public MPGameType GameType;
    public PlayerManager playerManager;
    public MultiplayerServer multiPlayerServer;

    /// <summary>
    /// Seconds added to the delay of each queued kill or mission popup, so popups raised close
    /// together appear one after another instead of overlapping.
    /// </summary>
    private float timeGap = 3;

    [SerializeField]
    private PanelManager panelManager;

    [SerializeField]
    private GamePlayUIManager gameUIManager;

    [SerializeField]
    private PlayerData playerData;
    /// <summary>
    /// Set by OnGameOver and cleared on the next RESPAWN, which also counts one more played match
    /// for the current game type through OnGameStart.
    /// </summary>
    private bool isGameOver;

    [SerializeField]
    private string gameModeId;
    private string mapName;
    /// <summary>
    /// Time.time when the current stretch of play began; SetGamePlayTime adds the seconds since
    /// this value to the profile and then moves it forward.
    /// </summary>
    private float gameStartTime;

    [SerializeField]
    private PlayerMissionData playerMissionData;

    [SerializeField]
    private AchivementsListScriptable achivementListScriptable;
    private MissonManager missionManager;
    private GameDataManager dataManager;
    private AchivementInGameManager achivementManager;
    public CurrentGame currentGame;
    [SerializeField]
    private GameInfoPanel gameInfoPanel;
    /// <summary>
    /// Delay in seconds for the next mission or achievement popup; grows by timeGap per popup and
    /// returns to zero when a queued popup is shown.
    /// </summary>
    private float time;
    private SpectratorHandler spectratorHandler;

    /// <summary>
    /// Team picked through SELECT_TEAM; TAP_TO_PLAY reads it to choose the spawn side in team
    /// games, and it stays none in death match.
    /// </summary>
    private PlayerExtension.Team selectedTeam = PlayerExtension.Team.none;

    /// <summary>
    /// Static and shared by all code that reads it: one list per Team enum value, created in
    /// InitPlayerInfoList and refilled in place by UpdatePlayerInfoList, so the list objects stay
    /// the same while their contents change.
    /// </summary>
    public static Dictionary<PlayerExtension.Team, List<PlayerInfo>> playerInfoPerTeam;
    /// <summary>
    /// Player controllers keyed by Photon player ID; entries are added through AddOtherPlayerToList
    /// and removed when that player disconnects.
    /// </summary>
    public static Dictionary<int, PlayerController> allPlayersInGame;
    
    /// <summary>
    /// The local player's controller, set only when SpawnPlayerInsideGame runs; RESUME, RESPAWN,
    /// ShakeCamera and the team win check read it and need a spawned player.
    /// </summary>
    public PlayerController playerController;

    private static GameManager _instance;
    /// <summary>
    /// Lazily falls back to a scene search when nothing has registered yet; Awake stores this
    /// object only when no instance has been set.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }
    /// User interface related stuff
    [SerializeField]
    private KillSignData killSignData;

    [SerializeField]
    private RankListData rankData;
    public MiniMap miniMap;

    [SerializeField]
    private ObjectPoolScriptable objectPoolScriptable;
    /// <summary>
    /// Set only by the EXIT action, so DoSwitchLevel can tell a chosen exit from a dropped
    /// connection.
    /// </summary>
    private bool isForcedDisconnect;

    [SerializeField]
    private GameObject loadingObject;
    /// <summary>
    /// Delay in seconds for the next kill popup; works like time but for kill messages, and resets
    /// to zero when a queued kill popup is shown.
    /// </summary>
    private float killTime;
    private static Dictionary<string, int> kj;

    /// <summary>
    /// The handlers are attached to static events, which keep a reference to this object; OnDisable
    /// detaches the same four, so a disabled or destroyed manager stops receiving panel, mission,
    /// achievement and kill messages.
    /// </summary>
    void OnEnable()
    {
        PanelBase.SendMessageToGameManager += InvokeEvent;
        MissonManager.SendMsgOnMissionCompletion += OnMissionCompleted;
        AchivementInGameManager.SendMsgOnAchivementCompletion += OnMissionCompleted;
        GameDataManager.ShowUI += OnKill;
        loadingObject.SetActive(false);
    }

    void OnDisable()
    {
        PanelBase.SendMessageToGameManager -= InvokeEvent;
        MissonManager.SendMsgOnMissionCompletion -= OnMissionCompleted;
        AchivementInGameManager.SendMsgOnAchivementCompletion -= OnMissionCompleted;
        GameDataManager.ShowUI -= OnKill;
    }

    /// <summary>
    /// When Photon is not connected, the method returns right after requesting the registration
    /// scene, so the timer, map name, spectator handler, instance and server wake-up are not set
    /// up.
    /// </summary>
    void Awake()
    {
        if (!PhotonNetwork.connected)
        {
            SceneManager.LoadScene("Registration");
            return;
        }
        
        // Called before any other setup so the shortened background timeout applies for the whole
        // match.
        GameBackgroundTimerSetup();
        mapName = currentGame.GetMapName();
        // Needs one object tagged Spectator in the scene; every later spectator camera change goes
        // through this handler.
        spectratorHandler = GameObject.FindGameObjectWithTag("Spectator").GetComponent<SpectratorHandler>();
       
        if (!_instance)
        {
            _instance = this;
        }

        multiPlayerServer.OnAwake();
    }

    private void GameBackgroundTimerSetup()
    {
        // A short background timeout lets a backgrounded client lose its connection quickly, which
        // DoSwitchLevel then turns into a return to the profile scene.
        PhotonNetwork.BackgroundTimeout = 1;
    }
    // Use this for initialization
    void Start()
    {
        // The order matters: the team lists must exist before UpdatePlayerInfoList clears and
        // fills them, and dataManager takes the mission and achievement managers, so those two are
        // built first.
        playerManager = new PlayerManager();
        playerManager.InitPlayerInfo();
        InitPlayerInfoList();
        UpdatePlayerInfoList();
        multiPlayerServer.OnStart();
        missionManager = new MissonManager(playerMissionData, playerData);
        achivementManager = new AchivementInGameManager(achivementListScriptable.achivementList);
        dataManager = new GameDataManager(playerData, currentGame, missionManager, achivementManager);
        // Starts the watch for disconnection last, after all managers exist.
        SwitchLevelOnDisconenct();
    }

    public void SwitchLevelOnDisconenct()
    {
        StartCoroutine(DoSwitchLevel());
    }

    /// <summary>
    /// Polls once per frame until Photon reports no connection, then chooses the message for the
    /// profile scene. A voluntary exit leaves the Default message, and a dropped connection sets
    /// Disconnect. The scene is loaded only after that choice.
    /// </summary>
    private IEnumerator DoSwitchLevel()
    {
        while (PhotonNetwork.connected)
        {
            yield return null;
        }

        if (isForcedDisconnect)
        {
            NetworkManager.instance.networkMesages = NetworkMessages.Default;
        }
        else
        {
            NetworkManager.instance.networkMesages = NetworkMessages.Disconnect;
        }
        Application.LoadLevel("PlayerProfile");
    }
    /// <summary>
    /// The first controller registered for an ID is kept; later calls with the same ID are ignored,
    /// which also avoids the exception Dictionary.Add throws on a duplicate key.
    /// </summary>
    public void AddOtherPlayerToList(int id, PlayerController playerController)
    {
        if (allPlayersInGame.ContainsKey(id))
        {
            return;
        }
        allPlayersInGame.Add(id, playerController);
    }

    // Update is called once per frame
    void Update()
    {
        multiPlayerServer.OnUpdate();
    }

    public void OnCrouch(bool isCrouching)
    {
        gameUIManager.SetCrouch(isCrouching);
    }
    //called when a weapon changes
    public void OnWeaponChange(int weaponIndex)
    {
        gameUIManager.WeaponChange(weaponIndex);
    }

   //called when a grenade is thrown
    public void OnGrenadeThrow(int remainGrenadeCount)
    {
        gameUIManager.OnGrenadeThrough(remainGrenadeCount);
    }
   


    /// <summary>
    /// Creates the local player through Photon so the other clients also spawn it, passing
    /// quickInfo as instantiation data; quickInfo carries the team as a byte.
    /// </summary>
    void SpawnPlayerInsideGame(SpawnPoint spawnPosition, object[] quickInfo)
    {
        var player = PhotonNetwork.Instantiate(playerData.CurrentCharacter().GetCharacterPrefabPath(), spawnPosition.Transform.position, Quaternion.identity, 0, quickInfo);
        // The MainRoot child is switched on here, and only for the copy this client spawns.
        var mainRoot = player.transform.FindChild("MainRoot").gameObject;
        mainRoot.SetActive(true);
        // Stores the local controller that later respawn, resume and score code rely on.
        playerController = player.GetComponentInParent<PlayerController>();
        playerController.InstantiateHands(playerData);
        // Points the spectator camera at the new player and aims the minimap at it.
        spectratorHandler.SetSpectrator(playerController.Transform, false , false);
        miniMap.SetMiniMapTarget(player);
    }

    /// <summary>
    /// Photon calls these methods by name; each forwards to this class's override and, for
    /// connects, disconnects and room properties, also to the multiplayer server.
    /// </summary>
    void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        OnPlayerPropertiesChangedInGame(playerAndUpdatedProps);
    }


    void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        OnPlayerDisconnectedFromGame(player);
        multiPlayerServer.OnPlayerDisconnectedFromGame(player);
    }

    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        OnPlayerConnectedInGame(player); 
        multiPlayerServer.OnPlayerConnectedInGame(player);
    }

    void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
        OnCustomRoomPropertiesChanged(propertiesThatChanged);
        multiPlayerServer.OnCustomRoomPropertiesChanged(propertiesThatChanged);
    }

    
    /// <summary>
    /// Rebuilds the per-team lists before posting the join message, and refreshes the pause list
    /// only while paused.
    /// </summary>
    public override void OnPlayerConnectedInGame(PhotonPlayer newPlayer)
    {
        UpdatePlayerInfoList();
        panelManager.SendMessageToGameInfo(MessageType.Connected, newPlayer);
        if (isGamePaused)
        {
            panelManager.UpdatePausePanelList(GameType);
        }
    }

    /// <summary>
    /// Rebuilds the lists from Photon's current player list, announces the departure and drops that
    /// player's controller from allPlayersInGame.
    /// </summary>
    public override void OnPlayerDisconnectedFromGame(PhotonPlayer player)
    {
        UpdatePlayerInfoList();

        panelManager.SendMessageToGameInfo(MessageType.Disconnected,player);

        if (allPlayersInGame.ContainsKey(player.ID))
        {
            allPlayersInGame.Remove(player.ID);
        }

        if (isGamePaused)
        {
            panelManager.UpdatePausePanelList(GameType);
        }


    }

    /// <summary>
    /// The server handles the change first; then the per-team lists are rebuilt from every player's
    /// stored info.
    /// </summary>
    public override void OnPlayerPropertiesChangedInGame(object[] playerAndUpdatedProps)
    {
        multiPlayerServer.OnPlayerPropertiesChangedInGame(playerAndUpdatedProps);
        UpdatePlayerInfoList();

        if (isGamePaused)
        {
            panelManager.UpdatePausePanelList(GameType);
        }
    }

    public override void OnCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {

    }

    /// <summary>
    /// Replaces both static dictionaries and adds an empty list for every Team value, which lets
    /// UpdatePlayerInfoList index by any team without a missing-key error.
    /// </summary>
    public void InitPlayerInfoList()
    {
        playerInfoPerTeam = new Dictionary<PlayerExtension.Team, List<PlayerInfo>>();
        allPlayersInGame = new Dictionary<int, PlayerController>();
        Array allConstants = Enum.GetValues(typeof(PlayerExtension.Team));

        foreach (var i in allConstants)
        {
            playerInfoPerTeam[(PlayerExtension.Team)i] = new List<PlayerInfo>();
        }
    }

    /// <summary>
    /// Empties every team list, then reads each Photon player's local info as JSON and files it
    /// under its team. For example, three players on good, bad and good leave good with two
    /// entries, bad with one and none with none.
    /// </summary>
    public void UpdatePlayerInfoList()
    {

        //Clearing the list in order to prepare for new data
        Array allConstants = Enum.GetValues(typeof(PlayerExtension.Team));
        foreach (var i in allConstants)
        {
            playerInfoPerTeam[(PlayerExtension.Team)i].Clear();
        }
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            PhotonPlayer player = PhotonNetwork.playerList[i];
            string info = player.GetLocalInfo(); 
            PlayerInfo playerInfo = JsonConvert.DeserializeObject<PlayerInfo>(info);
            // The team read from the JSON must be one of the enum values that InitPlayerInfoList
            // created a list for.
            playerInfoPerTeam[playerInfo.team].Add(playerInfo);
        }
    }

    public void ShowWhoIsDiedInUI(WhoKilled whoKilled)
    {
        panelManager.SendMessageToGameInfo(MessageType.KilledType, whoKilled);
    }

    public void MessageRelatedToFlagMatch(FlagMessages message)
    {
        panelManager.SendMessageToGameInfo(MessageType.FlagMatch, message);
    }

    /// <summary>
    /// Death match has no sides, so the local player is set to team none on Photon and in
    /// playerManager, synced, and spawned at a death-match spawn point. The cast expects the
    /// server's game zone to be a death-match zone.
    /// </summary>
    public void PlayDeathMatch()
    {

        PhotonPlayer localPlayer = PhotonNetwork.player;
        localPlayer.SetPlayerTeam(PlayerExtension.Team.none);
        playerManager.SetUserTeam(PlayerExtension.Team.none);
        playerManager.SyncLocalPlayerInfo();
        object[] quickInfo = new object[] { (byte)PlayerExtension.Team.none };
        var spawnPoint = ((GameZoneDeathMatch)multiPlayerServer.GameZoneMP).GetPlayerSpawnPoint();
        SpawnPlayerInsideGame(spawnPoint, quickInfo);
    }

    /// <summary>
    /// The team is written to Photon and to playerManager and synced before spawning. Only bad and
    /// good have spawn branches, so for team none the team is still synced but no player is
    /// spawned.
    /// </summary>
    public void PlayTeamEliminationMatch(PlayerExtension.Team team)
    {
        PhotonPlayer localPlayer = PhotonNetwork.player;
        localPlayer.SetPlayerTeam(team);
        playerManager.SetUserTeam(team);
        playerManager.SyncLocalPlayerInfo();
        object[] quickInfo = new object[] { (byte)team };

        if (team == PlayerExtension.Team.bad)
        {
            var spawnPoint = ((GameTeamEliminationMatch)multiPlayerServer.GameZoneMP).GetBadPlayerSpawnPoint();
            SpawnPlayerInsideGame(spawnPoint, quickInfo);
        }

        if (team == PlayerExtension.Team.good)
        {
            var spawnPoint = ((GameTeamEliminationMatch)multiPlayerServer.GameZoneMP).GetGoodPlayerSpawnPoint();
            SpawnPlayerInsideGame(spawnPoint, quickInfo);
        }
    }

    /// <summary>
    /// Same flow as PlayTeamEliminationMatch, but spawn points come from the intel-match zone,
    /// which must be the server's current zone type.
    /// </summary>
    public void PlayTeamIntelMatch(PlayerExtension.Team team)
    {

        PhotonPlayer localPlayer = PhotonNetwork.player;
        localPlayer.SetPlayerTeam(team);
        playerManager.SetUserTeam(team);
        playerManager.SyncLocalPlayerInfo();
        object[] quickInfo = new object[] { (byte)team };

        if (team == PlayerExtension.Team.bad)
        {
            var spawnPoint = ((GameZoneIntelMatch)multiPlayerServer.GameZoneMP).GetBadPlayerSpawnPoint();
            SpawnPlayerInsideGame(spawnPoint, quickInfo);
        }

        if (team == PlayerExtension.Team.good)
        {
            var spawnPoint = ((GameZoneIntelMatch)multiPlayerServer.GameZoneMP).GetGoodPlayerSpawnPoint();
            SpawnPlayerInsideGame(spawnPoint, quickInfo);
        }
    }
    //Sample function to invoke events from other scripts
    public void InvokeEvent(UIActionType uiActionType, object objectType = null)
    {
        // Receives the actions raised by PanelBase and the calls made inside this class, and
        // switches panels and state for each one. Actions that take data expect objectType to hold
        // a boxed Team for SELECT_TEAM, and a WhoKilled or null for SPECTATE_VIEW.
        switch (uiActionType)
        {

            case UIActionType.READY_BUTTON:
                // Starts the play-time clock, since SetGamePlayTime measures from this moment.
                gameStartTime = Time.time;
                spectratorHandler.SetSpectrator(null, true, false);
                switch (GameType)
                {
                    // An unlisted game type is handled as death match here and in the other
                    // game-type switches that list default with it.
                    default:
                    case MPGameType.DeathMatch:
                        // Death match skips team selection: the team is fixed to none and the
                        // spawn panel opens at once, while team games open the team select panel.
                        playerManager.SetUserTeam(PlayerExtension.Team.none);
                        playerManager.SyncLocalPlayerInfo();
                        panelManager.TogglePanel(PanelType.SPAWN,true);
                        panelManager.TogglePanel(PanelType.LOADING, false);
                        playerData.PlayerProfile().TotalDeathMatchPlayed++;
                        
                        break;
                    case MPGameType.TeamEliminationMatch:
                        panelManager.TogglePanel(PanelType.TEAM_SELECT, true);
                        panelManager.TogglePanel(PanelType.LOADING,false);
                        playerData.PlayerProfile().TotalTeamMatchPlayed++;
                        break;
                    case MPGameType.TeamFlag:
                        panelManager.TogglePanel(PanelType.TEAM_SELECT, true);
                        panelManager.TogglePanel(PanelType.LOADING, false);
                        playerData.PlayerProfile().TotaIntelMatchPlayed++;
                        break;
                }
                break;
            case UIActionType.PAUSE:
                isGamePaused = true;
                panelManager.TogglePanel(PanelType.PAUSE, true);
                panelManager.TogglePanel(PanelType.INPUT, false);
                panelManager.TogglePanel(PanelType.TIMER, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                spectratorHandler.SetSpectrator(null, true, false);
                // Pausing posts the profile so the stats gathered so far reach the server.
                DataManager.instance.serverDataManager.PostPlayerProfile();
                break;
            case UIActionType.GAME_OVER:
                panelManager.TogglePanel(PanelType.GAME_OVER, true);
                panelManager.TogglePanel(PanelType.INPUT, false);
                panelManager.TogglePanel(PanelType.TIMER, false);
                panelManager.TogglePanel(PanelType.GAME_INFO, false);
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.RESPAWN,false, null);
                panelManager.TogglePanel(PanelType.RESTART, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                panelManager.ToggleGameInfoItem(ItemType.BLOOD_SPRITE, false);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                spectratorHandler.SetSpectrator(null, true, false);
                DataManager.instance.serverDataManager.PostPlayerProfile();
                break;
            case UIActionType.GAME_RESTART:
                // Resets and syncs the player info and the current game record, then shows only
                // the restart panel so the player can tap to play again.
                playerManager.RestAndSyncPlayerInfo();
                currentGame.ResetCurrentGame();
                panelManager.TogglePanel(PanelType.GAME_OVER, false);
                panelManager.TogglePanel(PanelType.INPUT, false);
                panelManager.ResetPanel(PanelType.TIMER);
                panelManager.TogglePanel(PanelType.TIMER, false);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                panelManager.TogglePanel(PanelType.GAME_INFO,true);
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                panelManager.TogglePanel(PanelType.RESTART, true);
                spectratorHandler.SetSpectrator(null, true, false);
                break;
            case UIActionType.SETTINGS_TO_PAUSE:
                panelManager.TogglePanel(PanelType.PAUSE, true);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                break;
            case UIActionType.RESUME:
                isGamePaused = false;
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                panelManager.TogglePanel(PanelType.INPUT, true);
                panelManager.TogglePanel(PanelType.TIMER, true);
                panelManager.TogglePanel(PanelType.GAME_INFO, true);
                panelManager.TogglePanel(PanelType.MINI_MAP, true);
                // Needs a spawned player, since the spectator camera returns to playerController.
                spectratorHandler.SetSpectrator(playerController.Transform, false , false);
                break;
            case UIActionType.SETTINGS:
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.SETTINGS, true);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                break;
            // Closes the start panels, then spawns by game type; team games use the team stored by
            // SELECT_TEAM, so that action must come first.
            case UIActionType.TAP_TO_PLAY:
                panelManager.TogglePanel(PanelType.RESTART, false);
                panelManager.TogglePanel(PanelType.INPUT, true);
                panelManager.TogglePanel(PanelType.TIMER, true);
                panelManager.ToggleGameInfoItem(ItemType.GAME_MODE_SPRITE, true);
                panelManager.TogglePanel(PanelType.SPAWN, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, true);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                switch (GameType)
                {
                    default:
                    case MPGameType.DeathMatch:
                        PlayDeathMatch();
                        break;
                    case MPGameType.TeamEliminationMatch:
                        PlayTeamEliminationMatch(selectedTeam);
                        break;
                    case MPGameType.TeamFlag:
                        PlayTeamIntelMatch(selectedTeam);
                        break;
                }
                break;

            case UIActionType.GAME_MODE_ANIMATION_OVER:
                panelManager.ToggleGameInfoItem(ItemType.GAME_MODE_SPRITE, false);
                break;
            case UIActionType.SELECT_TEAM:
                panelManager.TogglePanel(PanelType.SPAWN, true);
                panelManager.TogglePanel(PanelType.TEAM_SELECT, false);
                // objectType must be a boxed Team; the value is kept for TAP_TO_PLAY and synced
                // now so other clients see the choice.
                selectedTeam = (PlayerExtension.Team)objectType;
                playerManager.SetUserTeam(selectedTeam);
                playerManager.SyncLocalPlayerInfo();
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                break;
            case UIActionType.EXIT:
                // Play time is recorded and the forced flag is set before disconnecting, so
                // DoSwitchLevel chooses the Default message once the connection drops.
                SetGamePlayTime();
                isForcedDisconnect = true;
                DataManager.instance.serverDataManager.PostPlayerProfile();
                PhotonNetwork.Disconnect();
                // The scene does not change here; the loading object stays up until DoSwitchLevel
                // sees the disconnection and loads the profile scene.
                loadingObject.SetActive(true);
                break;
            // With no killer data the respawn panel opens without one, and otherwise objectType is
            // read as the WhoKilled shown on it.
            case UIActionType.SPECTATE_VIEW:
                if (objectType == null)
                {
                    panelManager.TogglePanel(PanelType.RESPAWN, true , null);
                }
                else
                {
                    panelManager.TogglePanel(PanelType.RESPAWN, true, (WhoKilled)objectType);
                }
                panelManager.TogglePanel(PanelType.RESTART, false);
                panelManager.TogglePanel(PanelType.INPUT, false);
                panelManager.TogglePanel(PanelType.TIMER, false);
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                break;
            // Respawns at a spawn point for the game type and team, and records a fixed mode id
            // for each game type in currentGame. In team games a player on team none is not
            // respawned, but the mode id, live status and panels are still updated.
            case UIActionType.RESPAWN:
                switch (GameType)
                {
                    default:
                    case MPGameType.DeathMatch:
                        var dmSpawnPoint = ((GameZoneDeathMatch)multiPlayerServer.GameZoneMP).GetPlayerSpawnPoint();
                        playerController.SendRespawn(dmSpawnPoint);
                        currentGame.SetGameMode("0");
                        break;
                    case MPGameType.TeamEliminationMatch:
                        if (playerController.Team == PlayerExtension.Team.bad)
                        {
                            var tm1Respawn = ((GameTeamEliminationMatch)multiPlayerServer.GameZoneMP).GetBadPlayerSpawnPoint();
                            playerController.SendRespawn(tm1Respawn);
                        }
                        else if (playerController.Team == PlayerExtension.Team.good)
                        {
                            var tmRespawn = ((GameTeamEliminationMatch)multiPlayerServer.GameZoneMP).GetGoodPlayerSpawnPoint();
                            playerController.SendRespawn(tmRespawn);
                        }
                        currentGame.SetGameMode("1");
                        break;
                    case MPGameType.TeamFlag:
                        if (playerController.Team == PlayerExtension.Team.bad)
                        {
                            var tmRespawn = ((GameZoneIntelMatch)multiPlayerServer.GameZoneMP).GetBadPlayerSpawnPoint();
                            playerController.SendRespawn(tmRespawn);
                        }
                        else if (playerController.Team == PlayerExtension.Team.good)
                        {
                            var tmRespawn = ((GameZoneIntelMatch)multiPlayerServer.GameZoneMP).GetGoodPlayerSpawnPoint();
                            playerController.SendRespawn(tmRespawn);
                        }
                        currentGame.SetGameMode("2");
                        break;
                }
                // Marks the player alive and syncs it, so other clients stop treating this player
                // as dead.
                playerManager.UpdateLiveStatus(true);
                playerManager.SyncLocalPlayerInfo();
                panelManager.TogglePanel(PanelType.RESTART, false);
                panelManager.TogglePanel(PanelType.RESPAWN, false,null);
                panelManager.TogglePanel(PanelType.INPUT, true);
                panelManager.TogglePanel(PanelType.TIMER, true);
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, true);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                spectratorHandler.SetSpectrator(playerController.Transform, false, false);
               // The first respawn after a game over begins a new round: it counts one more played
               // match, and clearing the flag keeps later respawns from counting again.
               if (isGameOver)
                {
                    OnGameStart();
                    isGameOver = false;
                }  
                break;
            case UIActionType.BLOOD_SPRITE:
                panelManager.ToggleGameInfoItem(ItemType.BLOOD_SPRITE,true);
                break;
            case UIActionType.RESPAWN_MASTER_CLIENT:
                panelManager.TogglePanel(PanelType.RESTART, false);
                panelManager.TogglePanel(PanelType.RESPAWN,true,null);
                panelManager.TogglePanel(PanelType.INPUT, false);
                panelManager.TogglePanel(PanelType.TIMER, false);
                panelManager.TogglePanel(PanelType.PAUSE, false);
                panelManager.TogglePanel(PanelType.MINI_MAP, false);
                panelManager.TogglePanel(PanelType.SETTINGS, false);
                break;
        }
    }

    /// <summary>
    /// Both pause and focus loss may fire for the same event; because SetGamePlayTime restarts the
    /// clock, the second call adds only the time since the first.
    /// </summary>
    private void OnApplicationPause(bool isGamePause)
    {
        if(isGamePause)
        {
            SetGamePlayTime();
            DataManager.instance.serverDataManager.PostPlayerProfile();
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if(!focusStatus)
        {
            SetGamePlayTime();
            DataManager.instance.serverDataManager.PostPlayerProfile();
        }
    }

    /// <summary>
    /// Adds one played match for the current game type; unlisted types count as death match.
    /// </summary>
    private void OnGameStart()
    {
        switch (GameType)
        {
            default:
            case MPGameType.DeathMatch:
                playerData.PlayerProfile().TotalDeathMatchPlayed++;
                break;
            case MPGameType.TeamEliminationMatch:
                playerData.PlayerProfile().TotalTeamMatchPlayed++;
                break;
            case MPGameType.TeamFlag:
                playerData.PlayerProfile().TotaIntelMatchPlayed++;
                break;
        }
    }

    /// <summary>
    /// Turns damage into score and updates mission, kill, rank and achievement data, then posts
    /// player data and the profile. The score is damage times 0.3, truncated: 100 damage gives 30
    /// and 45 damage gives 13 (13.5 cut down).
    /// </summary>
    public void CalculateScore(float damage, string hitTag, Vector3 hitPoint, WeaponCategory weaponCategory, string weaponId)
    {
        int score = (int)(damage * 0.3f);
        gameInfoPanel.EnableGameObjs(GameDataType.Score);
        gameInfoPanel.ShowScore(score);

        bool isHeadShot = false;
        // Guns and pistols pass only the headshot flag to the mission tracker, which is true for
        // the Head tag alone; grenade and knife hits also raise that weapon's kill count and queue
        // a kill popup.
        switch (weaponCategory)
        {
            case WeaponCategory.Gun:
            case WeaponCategory.Pistol:
                switch (hitTag)
                {
                    case "Head":
                        isHeadShot = true;
                        break;
                    case "Torso":
                    case "Leg":
                    case "Hand":
                        //user ok
                        break;
                }
                dataManager.UpdateMissionRelatedToGun(weaponId, hitPoint, isHeadShot);
                break;
            case WeaponCategory.Grenade:
                playerData.PlayerProfile().GrenadeKill++;          
                GrenadeServerData data = DataManager.instance.playerData.GetGrenadeData(weaponId);
                data.totalKill++;
                OnKill(GameDataType.Kill);
                break;
            case WeaponCategory.Knife:
                playerData.PlayerProfile().KnifeKill++;
                KnifeScriptableData knifeData = DataManager.instance.GetKnife(weaponId);
                knifeData.TotalKillByWeapon++;
                OnKill(GameDataType.Kill);
                break;
        }
        // These totals update on every call, whatever the weapon category: the score is added and
        // one kill is counted for the match, the profile and currentGame.
        playerManager.UpdateTotalScore(score);
        playerManager.IncreaseTotalKills();
        playerManager.SyncLocalPlayerInfo();
        missionManager.UpdateMissionStatus(MissionType.Score, gameModeId, mapName, weaponId, score);
        playerData.PlayerProfile().TotalKills++;
        playerData.PlayerProfile().TotalScore += score;

        RankData rankdata = rankData.CurrentRank(playerData.PlayerProfile().CurrentRank);
        // Can move up several ranks at once and stops once a rank's requirement is at least the
        // total score. For example, if rank 2 needs 100, rank 3 needs 200 and the total becomes
        // 150, the rank becomes 3. An exact match does not advance because the test is strictly
        // less than.
        while (rankdata.expRequired < playerData.PlayerProfile().TotalScore)
        {
            playerData.PlayerProfile().CurrentRank++;
            rankdata = rankData.CurrentRank(playerData.PlayerProfile().CurrentRank);
        }

        currentGame.totalKills++;
        currentGame.totalScore += score;

        achivementManager.UpdateAchivement();
        DataManager.instance.serverDataManager.PostPlayerData();
        DataManager.instance.serverDataManager.PostPlayerProfile();
    }


    /// <summary>
    /// Awards wins by game type, telling the server first in flag matches, then records play time
    /// and the overall data, and marks the game over so the next respawn counts a new match.
    /// </summary>
    private void OnGameOver()
    {
        switch (GameType)
        {
            case MPGameType.DeathMatch:
                OnDeathMatchOver();
                break;
            case MPGameType.TeamEliminationMatch:
                OnTeamEliminationAndFlagMatchOver(GameType);
                break;
            case MPGameType.TeamFlag:
                multiPlayerServer.OnGameOverFlagMatch();
                OnTeamEliminationAndFlagMatchOver(GameType);
                break;
        }
        SetGamePlayTime();
        currentGame.SetOverAllData(GameType);
        isGameOver = true;

    }

    /// <summary>
    /// Adds the seconds since gameStartTime to the profile total for the current game type and
    /// stores them as the game duration. With a start at 40 s and a call at 100 s, 60 s is added.
    /// </summary>
    private void SetGamePlayTime()
    {
        float time = Time.time - gameStartTime;
        switch (GameType)
        {
            case MPGameType.DeathMatch:
                playerData.PlayerProfile().TotalTimeDeathMatchPlayed += time;
                break;
            case MPGameType.TeamEliminationMatch:
                playerData.PlayerProfile().TotalTimeTeamMatchPlayed += time;
                break;
            case MPGameType.TeamFlag:
                playerData.PlayerProfile().TotalTimeIntelMatchPlayed += time;
                break;
        }
        currentGame.gameDuration = time;
        // The next call counts from here, so no stretch of play is added twice.
        gameStartTime = Time.time;
    }

    /// <summary>
    /// The death-match win goes to the local player only when the top entry of the sorted none-team
    /// list carries this player's ID.
    /// </summary>
    private void OnDeathMatchOver()
    {
        PlayerInfo bestPlayer = GetBestPlayerInMatch();
        if (bestPlayer.playerId == playerManager.GetPlayerID())
        {
            playerData.PlayerProfile().TotalDeathMatchWon++;
            dataManager.OnGameWin();
        }
    }

    private void OnTeamEliminationAndFlagMatchOver(MPGameType type)
    {
        // Uses strictly greater in both branches, so on a tied score neither team's players are
        // credited with a win.
        bool goodTeamWon = multiPlayerServer.GoodTeamScore > multiPlayerServer.BadTeamScore ? true : false;

        // Players on team none fall through both cases and get no win.
        switch (playerController.Team)
        {
            case PlayerExtension.Team.good:
                if (goodTeamWon)
                {
                    switch (type)
                    {
                        case MPGameType.TeamEliminationMatch:
                            playerData.PlayerProfile().TotalTeamMatchWon += 1;
                            break;
                        case MPGameType.TeamFlag:
                            playerData.PlayerProfile().TotalFlagMatchWon += 1;
                            break;
                    }
                    dataManager.OnGameWin();
                }
                break;
            case PlayerExtension.Team.bad:

                if (multiPlayerServer.BadTeamScore > multiPlayerServer.GoodTeamScore)
                {
                    switch (type)
                    {
                        case MPGameType.TeamEliminationMatch:
                            playerData.PlayerProfile().TotalTeamMatchWon += 1;
                            break;
                        case MPGameType.TeamFlag:
                            playerData.PlayerProfile().TotalFlagMatchWon += 1;
                            break;
                    }
                    dataManager.OnGameWin();
                }
                break;
        }
    }

    /// <summary>
    /// Queues a kill popup after the current delay and lengthens the delay for the next one. Three
    /// kills in quick succession are shown after 0, 3 and 6 seconds. Any popup that fires resets
    /// the delay to zero.
    /// </summary>
    private void OnKill(GameDataType type)
    {
            StartCoroutine(ShowKillUI(type,killTime));
            killTime += timeGap;
    }

    private IEnumerator ShowKillUI(GameDataType type, float time)
    {
        yield return new WaitForSeconds(time);
        gameInfoPanel.EnableGameObjs(type);
        // Resets the delay on the shared field, not the parameter, so the next kill starts a fresh
        // queue.
        killTime = 0;
    }

    /// <summary>
    /// Mission and achievement completions share this queue. Achievements are also counted for the
    /// current game, and the mission list is posted on every completion.
    /// </summary>
    private void OnMissionCompleted(GameDataType type)
    {
        if (type == GameDataType.Achivement)
        {
            currentGame.noAchivementComplete++;
        }
        StartCoroutine(ShowUI(type, time));
        time += timeGap;
        StartCoroutine(PostMissionData());
    }

    public void PostMissionDataOnServer()
    {
        StartCoroutine(PostMissionData());
    }
    /// <summary>
    /// Serializes the whole mission list to JSON and posts it as a form, with the player ID and the
    /// data each passed through EncryptData. The coroutine ends when the request completes.
    /// </summary>
    private IEnumerator PostMissionData()
    {
        string data = JsonConvert.SerializeObject(playerMissionData.playerMissions);  
        WWWForm form = new WWWForm();
        form.AddField("email", playerData.PlayerProfile().PlayerId.EncryptData());
        form.AddField("data", data.EncryptData());

        WWW www = new WWW("http://mission.example/api/v1/mission/set/", form);
        yield return www;
    }

    /// <summary>
    /// Waits out the queued delay before showing the popup, and then clears the mission queue
    /// delay.
    /// </summary>
    private IEnumerator ShowUI(GameDataType type, float time)
    {
        yield return new WaitForSeconds(time);
        gameInfoPanel.EnableGameObjs(type);
        // The parameter hides the field, so this.time is needed to reset the queue.
        this.time = 0;
    }

    /// <summary>
    /// Counts the death as usual through CalculateDie, and also counts a suicide when the flag is
    /// set.
    /// </summary>
    public void CalculateDie(bool isSuicide)
    {
        CalculateDie();
        if (isSuicide)
        {
            playerData.PlayerProfile().SucideKills++;
        }

    }

    /// <summary>
    /// Counts the death in the player info, the profile and the current game, marks the player not
    /// alive, and syncs it to the room.
    /// </summary>
    public void CalculateDie()
    {
        playerManager.IncreaseTotalDeaths();
        playerManager.UpdateLiveStatus(false);
        playerData.PlayerProfile().TotalDeath++;
        currentGame.totalDeaths++;
        playerManager.SyncLocalPlayerInfo();
    }

    public void ShakeCamera(float shakeAmount, float shakeDecreaseFactor)
    {
        playerController.CameraShake.Set(shakeAmount,shakeDecreaseFactor);
    }
    public KillSignData KillSignData
    {
        get
        {
            return killSignData;
        }
    }

    public RankListData RankData
    {
        get
        {
            return rankData;
        }
    }

    public PanelManager PanelManager
    {
        get
        {
            return panelManager;
        }
    }

    /// <summary>
    /// Sorts the shared team lists in place with PlayerInfo's own ordering and treats the first
    /// entry as the best. In death match only the none list is used. In team games the top good and
    /// bad players are compared by score, and if one list is empty the other list's top player is
    /// returned.
    /// </summary>
    public PlayerInfo GetBestPlayerInMatch()
    {
        if (GameType == MPGameType.DeathMatch)
        {
            List<PlayerInfo> players;
            if (playerInfoPerTeam.TryGetValue(PlayerExtension.Team.none, out players))
            {
                players.Sort();
                return players[0];
            }
            return null;
        }

        List<PlayerInfo> goodTeam;

        if (playerInfoPerTeam.TryGetValue(PlayerExtension.Team.good, out goodTeam))
        {
            goodTeam.Sort();
        }


        List<PlayerInfo> badTeam;
        if (playerInfoPerTeam.TryGetValue(PlayerExtension.Team.bad, out badTeam))
        {
            badTeam.Sort();
        }
        if (goodTeam != null && badTeam != null && goodTeam.Count >= 1 && badTeam.Count >= 1)
        {
            // A tied score picks the bad team's player, since the check for good is strictly
            // greater.
            return goodTeam[0].score > badTeam[0].score ? goodTeam[0] : badTeam[0];
        }
        // These checks return the top player of whichever team list still has entries, or null
        // when both are empty.
        if (goodTeam != null && badTeam == null && goodTeam.Count >= 1)
        {
            return goodTeam[0];
        }
        if (badTeam != null && goodTeam == null && badTeam.Count >= 1)
        {
            return badTeam[0];
        }
        if (goodTeam != null && goodTeam.Count >= 1)
        {
            return goodTeam[0];
        }
        if (badTeam != null && badTeam.Count >= 1)
        {
            return badTeam[0];
        }
        return null;
    }

    public void EnableSpectateCamera()
    {
        spectratorHandler.SetSpectrator(null, true , true);
    }

    /// <summary>
    /// Local game-over work (the controller, stats and the game-over panels) runs only when a
    /// player has been spawned; the team scores and results are stored either way.
    /// </summary>
    public void GameOver()
    {
        if (playerController != null)
        {
            playerController.OnGameOver();
            OnGameOver();
            InvokeEvent(UIActionType.GAME_OVER, null);   
        }
        SetCurrentGameOverData();

    }

    /// <summary>
    /// Copies both team scores from the server into currentGame and labels each side: equal scores
    /// give Tie to both, and otherwise the higher side gets Won and the other Lose.
    /// </summary>
    public void SetCurrentGameOverData()
    {
        currentGame.goodTeamScore = multiPlayerServer.GoodTeamScore;
        currentGame.badTeamScore = multiPlayerServer.BadTeamScore;
        if (multiPlayerServer.GoodTeamScore == multiPlayerServer.BadTeamScore)
        {
            currentGame.goodTeamResult = "Tie";
            currentGame.badTeamResult = "Tie";
        }
        else if (multiPlayerServer.GoodTeamScore > multiPlayerServer.BadTeamScore)
        {
            currentGame.goodTeamResult = "Won";
            currentGame.badTeamResult = "Lose";
        }
        else
        {
            currentGame.goodTeamResult = "Lose";
            currentGame.badTeamResult = "Won";
        }
    }

    /// <summary>
    /// Maps a pool type to the pool array for its group and returns the prefab of the entry with
    /// that type. Each listed type needs an entry in its array, since FindIndex returns -1 when
    /// none matches and indexing with -1 throws. Types that are not listed get the dummy object.
    /// </summary>
    public GameObject GetPooledObject(PoolType poolType)
    {
        int poolIndex = 0;
        switch (poolType)
        {
            case PoolType.BulletShellLong:
            case PoolType.BulletShellShort:
                poolIndex = Array.FindIndex(
                    objectPoolScriptable.BulletShellPool,
                        bulletShell => bulletShell.poolType == poolType);
                return objectPoolScriptable.BulletShellPool[poolIndex].prefab;

            case PoolType.DigiGrenadeProjectile:
            case PoolType.ElectroGrenadeProjectile:
            case PoolType.FuseGrenadeProjectile:
            case PoolType.SmokeGrenadeProjectile:
                poolIndex = Array.FindIndex(
                    objectPoolScriptable.GrenadeProjectilePool,
                        grenadeProjectile => grenadeProjectile.poolType == poolType);
                return objectPoolScriptable.GrenadeProjectilePool[poolIndex].prefab;

            case PoolType.DigiGrenadeExplosion:
            case PoolType.ElectroGrenadeExplosion:
            case PoolType.FuseGrenadeExplosion:
            case PoolType.SmokeGrenadeExplosion:
                poolIndex = Array.FindIndex(
                    objectPoolScriptable.GrenadeExplosionPool,
                        grenadeExplosion => grenadeExplosion.poolType == poolType);
                return objectPoolScriptable.GrenadeExplosionPool[poolIndex].prefab;

            case PoolType.BulletHoleCement:
            case PoolType.BulletHoleMetal:
            case PoolType.BulletHoleWood:
            case PoolType.BulletHoleGlass:
            case PoolType.BulletHoleCardboard:
            case PoolType.BulletHolePlastic:
                poolIndex = Array.FindIndex(
                    objectPoolScriptable.BulletHolePool,
                        bulletHole => bulletHole.poolType == poolType);
                return objectPoolScriptable.BulletHolePool[poolIndex].prefab;

            case PoolType.CementEffect:
            case PoolType.MetalEffect:
            case PoolType.WoodEffect:
            case PoolType.GlassEffect:
            case PoolType.CardboardEffect:
            case PoolType.PlasticEffect:
                poolIndex = Array.FindIndex(
                    objectPoolScriptable.HitEffectPool,
                        hitEffect => hitEffect.poolType == poolType);
                return objectPoolScriptable.HitEffectPool[poolIndex].prefab;

            default:
                return objectPoolScriptable.DummyObject;
        }
    }

    /// <summary>
    /// Flag matches and team none change no score here. Otherwise the passed team's opponent gets a
    /// point in the room properties: bad raises GTS, and any other team raises BTS.
    /// </summary>
    public void IncreaseEnemyScore(PlayerExtension.Team team)
    {
        //Only for dm and tm , for intel match the server should increase score
        if (GameType == MPGameType.TeamFlag)
        {
            return;
        }
        if (team == PlayerExtension.Team.none)
        {
            return;
        }

        //In TM increase the enemy score only , for other no change 
        string TeamScoreKey = "BTS";
        if (team == PlayerExtension.Team.bad)
        {
            TeamScoreKey = "GTS";
        }

        ExitGames.Client.Photon.Hashtable hashTable = new ExitGames.Client.Photon.Hashtable();
        hashTable.Add(TeamScoreKey, 1);
        // Reads the stored count and adds one, so a room holding GTS 4 is set to 5; a missing key
        // starts at 1.
        if (PhotonNetwork.room.customProperties.ContainsKey(TeamScoreKey))
        {
            hashTable[TeamScoreKey] = (int)PhotonNetwork.room.customProperties[TeamScoreKey] + 1;
        }
        // Setting the room property sends the new score to every client, which then see it through
        // OnPhotonCustomRoomPropertiesChanged.
        PhotonNetwork.room.SetCustomProperties(hashTable);

    }

    /// <summary>
    /// Returns the hand texture path of the currently selected character.
    /// </summary>
    public string GetHandTexture()
    {
        return playerData.CurrentCharacter().HandTexturePath();
    }

}
