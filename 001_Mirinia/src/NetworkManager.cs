using System;
using ExitGames.Client.Photon;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's link to Photon, kept across scenes: the chosen region, connecting (and joining the
/// lobby), and the message the profile scene reads when a match scene sends the player back.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public const string GAME_VERSION = "1.0";
    /// <summary>
    /// The player property that carries the player's loadout (JSON of RPCPlayerData) to the other players.
    /// </summary>
    public const string PLAYER_DATA_KEY = "data";
    /// <summary>
    /// Grenades a player carries into each life.
    /// </summary>
    public const int GRENADES_PER_LIFE = 2;

    /// <summary>
    /// Room properties: the map's scene, the map's name, the game mode (MPGameType as a byte) and
    /// the player levels the room takes. The lobby lists the map's name and the mode.
    /// </summary>
    public const string MAP_SCENE_KEY = "MI";
    public const string MAP_NAME_KEY = "MN";
    public const string GAME_TYPE_KEY = "GT";
    public const string MIN_LEVEL_KEY = "minL";
    public const string MAX_LEVEL_KEY = "maxL";
    private static readonly string[] LOBBY_PROPERTIES = { MAP_NAME_KEY, GAME_TYPE_KEY };
    public const byte QUICK_PLAY_MAX_PLAYERS = 8;

    /// <summary>
    /// The maps a quick match can be made on, by name (each map's scene is named after it).
    /// </summary>
    public string[] quickPlayMaps;
    private QuickJoinProperties quickJoinRequest;

    private static NetworkManager _instance;

    public NetworkMessages networkMesages;
    /// <summary>
    /// "EU", "US", "ASIA", "JP" or "AU".
    /// </summary>
    public string regionSelected;

    public static NetworkManager instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<NetworkManager>();
            return _instance;
        }
    }

    public static bool IsConnected
    {
        get
        {
            return PhotonNetwork.connected;
        }
    }

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetUpPlayerRegion(string region)
    {
        regionSelected = region;
    }

    /// <summary>
    /// Connects to the selected region; joinLobby joins its lobby once connected.
    /// </summary>
    public void Connect(bool joinLobby)
    {
        PhotonNetwork.autoJoinLobby = joinLobby;
        CloudRegionCode region = (CloudRegionCode)Enum.Parse(typeof(CloudRegionCode), regionSelected.ToLowerInvariant());
        PhotonNetwork.ConnectToRegion(region, GAME_VERSION);
    }

    public void ConnectToBestRegion(bool joinLobby)
    {
        PhotonNetwork.autoJoinLobby = joinLobby;
        PhotonNetwork.ConnectToBestCloudServer(GAME_VERSION);
    }

    /// <summary>
    /// Publishes the player's current loadout, appearance, health and armour as a player property,
    /// so every client builds this player the same way.
    /// </summary>
    public void SetPlayerDataOnNetwork()
    {
        PlayerData playerData = DataManager.instance.playerData;
        playerData.SetCurrentData();
        BaseWeaponScriptableData[] weapons = playerData.CurrentWeaponList();
        RPCWeapon[] rpcWeapons = new RPCWeapon[weapons.Length];
        for (int i = 0; i < weapons.Length; i++)
        {
            rpcWeapons[i] = ToRPCWeapon(weapons[i]);
        }
        CharacterScriptableData character = playerData.CurrentCharacter();
        RPCPlayerData rpcPlayerData = new RPCPlayerData
        {
            RPCWeapon = rpcWeapons,
            Health = playerData.BaseHealth(),
            ArmorHealth = playerData.CurrentJacket().Health + playerData.CurrentMask().Health,
            GrenadeCount = GRENADES_PER_LIFE,
            LegDamageResistancePercentage = character.LegDamageResistancePercentage,
            HandDamageResistancePercentage = character.HandDamageResistancePercentage,
            TorsoDamageResistancePercentage = character.TorsoDamageResistancePercentage,
            HeadDamageResistancePercentage = character.HeadDamageResistancePercentage,
            GrenadeDamageResistancePercentage = character.GrenadeDamageResistancePercentage,
            KnifeDamageResistancePercentage = character.KnifeDamageResistancePercentage,
            CharacterType = Array.IndexOf(DataManager.instance.characterList, character),
            MaskType = (int)playerData.CurrentMask().CharacterAccessories,
            JacketType = (int)playerData.CurrentJacket().CharacterAccessories,
        };
        Hashtable properties = new Hashtable();
        properties[PLAYER_DATA_KEY] = JsonConvert.SerializeObject(rpcPlayerData);
        PhotonNetwork.player.SetCustomProperties(properties);
    }

    static RPCWeapon ToRPCWeapon(BaseWeaponScriptableData weapon)
    {
        RPCWeapon rpcWeapon = new RPCWeapon
        {
            WeaponPath = weapon.FullBodyPath(),
            WeaponCategory = (int)weapon.WeaponCategory,
            WeaponType = (int)weapon.WeaponType,
        };
        if (weapon.CurrentTexture() != null)
        {
            rpcWeapon.WeaponTexturePath = weapon.CurrentTexture().FullBodyPath();
        }
        GunScriptableData gun = weapon as GunScriptableData;
        if (gun != null)
        {
            rpcWeapon.IsScopeAvailable = gun.CurrentScope() != null;
            rpcWeapon.ScopePath = rpcWeapon.IsScopeAvailable ? gun.CurrentScope().FullBodyPath() : null;
            rpcWeapon.IsTacticalAvailable = gun.CurrentTacticalDevice() != null;
            rpcWeapon.TacticalPath = rpcWeapon.IsTacticalAvailable ? gun.CurrentTacticalDevice().FullBodyPath() : null;
            rpcWeapon.IsSilencerAvailable = gun.CurrentSilencer() != null;
            rpcWeapon.SilencerPath = rpcWeapon.IsSilencerAvailable ? gun.CurrentSilencer().FullBodyPath() : null;
        }
        return rpcWeapon;
    }

    /// <summary>
    /// Creates a room with the given options: a private room is not listed in the lobby.
    /// </summary>
    public void CreateNewRoom(RoomProperties roomProperties)
    {
        Hashtable properties = new Hashtable();
        properties[MAP_SCENE_KEY] = roomProperties.mapIndex;
        properties[MAP_NAME_KEY] = roomProperties.mapName;
        properties[GAME_TYPE_KEY] = (byte)roomProperties.gameType;
        properties[MIN_LEVEL_KEY] = roomProperties.minRoomLevel;
        properties[MAX_LEVEL_KEY] = roomProperties.maxRoomLevel;
        RoomOptions options = new RoomOptions
        {
            MaxPlayers = roomProperties.maxNumberOfPlayers,
            IsVisible = !roomProperties.isPrivate,
            CustomRoomProperties = properties,
            CustomRoomPropertiesForLobby = LOBBY_PROPERTIES,
        };
        PhotonNetwork.CreateRoom(roomProperties.roomName, options, TypedLobby.Default);
    }

    public RoomInfo[] FindRoomsToPlay()
    {
        return PhotonNetwork.GetRoomList();
    }

    /// <summary>
    /// Joins a room of the chosen map and mode ("Any" and MPGameType.Any take every one); when
    /// there is none, a room for them is made.
    /// </summary>
    public void JoinRoomUsingQuickPlay(QuickJoinProperties quickJoinProperties)
    {
        quickJoinRequest = quickJoinProperties;
        Hashtable expected = new Hashtable();
        if (quickJoinProperties.mapName != "Any")
            expected[MAP_NAME_KEY] = quickJoinProperties.mapName;
        if (quickJoinProperties.gameType != MPGameType.Any)
            expected[GAME_TYPE_KEY] = (byte)quickJoinProperties.gameType;
        PhotonNetwork.JoinRandomRoom(expected, 0);
    }

    void OnPhotonRandomJoinFailed()
    {
        if (quickJoinRequest == null)
            return;
        string map = quickJoinRequest.mapName != "Any" ? quickJoinRequest.mapName : quickPlayMaps[0];
        CreateNewRoom(new RoomProperties
        {
            maxNumberOfPlayers = QUICK_PLAY_MAX_PLAYERS,
            region = regionSelected,
            mapIndex = map,
            mapName = map,
            gameType = quickJoinRequest.gameType != MPGameType.Any ? quickJoinRequest.gameType : MPGameType.DeathMatch,
        });
        quickJoinRequest = null;
    }

    /// <summary>
    /// In a room, the player's loadout and match record are made known to the other players.
    /// </summary>
    void OnJoinedRoom()
    {
        quickJoinRequest = null;
        SetPlayerDataOnNetwork();
        PlayerProfile profile = DataManager.instance.playerProfile;
        PhotonNetwork.player.name = profile.PlayerName;
        PlayerInfo info = new PlayerInfo
        {
            playerId = PhotonNetwork.player.ID,
            name = profile.PlayerName,
            team = PlayerExtension.Team.none,
            rankId = profile.CurrentRank,
            level = profile.CurrentRank,
            location = regionSelected,
            ping = PhotonNetwork.GetPing(),
            killSignId = profile.KillSignID,
        };
        PhotonNetwork.player.SetLocalInfo(JsonConvert.SerializeObject(info));
    }

    void OnJoinedLobby()
    {
        regionSelected = PhotonNetwork.networkingPeer.CloudRegion.ToString().ToUpperInvariant();
    }
}
