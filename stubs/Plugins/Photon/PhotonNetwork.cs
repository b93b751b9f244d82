// Stand-in for Photon PUN (classic) (not Photon's code): one client in this process. Connecting reaches a master
// server of the chosen region and joins the lobby; rooms are created, listed and joined (by name or at random with
// expected properties); callbacks go by name to every MonoBehaviour of the active objects, one frame after
// the call that causes them. The setting SMOKEHEAD_PHOTON_UNREACHABLE=1 makes every connect hang in Connecting, as
// when the cloud does not answer. PhotonNetwork.Cloud holds the server side's own calls (rooms made by other
// players, a lost connection), for tests and the host; game code never calls them. The project's own PUN enums and
// interfaces (Enums.cs, PunInterfaces.cs, ExitGames/) are used, not redefined.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum PeerState
{
    Uninitialized,
    Connecting,
    ConnectedToMaster,
    JoinedLobby,
    Joining,
    Joined,
    Leaving,
    Disconnecting,
    Disconnected
}

public enum DisconnectCause
{
    DisconnectByServerTimeout,
    DisconnectByClientTimeout
}

/// <summary>The connection's peer: the region it is connected to.</summary>
public class NetworkingPeer
{
    public CloudRegionCode CloudRegion { get; internal set; } = CloudRegionCode.none;
}

public static class PhotonNetwork
{
    const int PingMilliseconds = 40;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    /// <summary>The local player.</summary>
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, 1);
    public static PeerState connectionStateDetailed { get; private set; } = PeerState.Uninitialized;
    public static bool connected { get { return connectionStateDetailed != PeerState.Uninitialized && connectionStateDetailed != PeerState.Connecting && connectionStateDetailed != PeerState.Disconnected; } }
    public static bool insideLobby { get { return connectionStateDetailed == PeerState.JoinedLobby; } }
    public static bool autoJoinLobby { get; set; } = true;
    public static string gameVersion { get; private set; }
    /// <summary>Seconds the connection is kept while the application is in the background.</summary>
    public static float BackgroundTimeout { get; set; } = 60f;

    static readonly List<Room> rooms = new List<Room>();
    // Every networked object made on this client, active or not, as Photon keeps them for their owner's leaving.
    static readonly List<GameObject> instantiated = new List<GameObject>();
    static int nextPlayerId = 2;

    /// <summary>The room the client is in, or null.</summary>
    public static Room room { get; private set; }
    public static PhotonPlayer[] playerList { get { return room == null ? new[] { player } : room.players.ToArray(); } }
    public static PhotonPlayer masterClient { get { return room == null ? player : room.master; } }
    public static bool isMasterClient { get { return masterClient == player; } }
    /// <summary>The server's time in seconds, shared by every client of a room.</summary>
    public static double time { get { return Time.unscaledTime; } }

    static bool Unreachable { get { return Environment.GetEnvironmentVariable("SMOKEHEAD_PHOTON_UNREACHABLE") == "1"; } }

    /// <summary>Every region answers alike here, so the best one is the first: eu.</summary>
    public static bool ConnectToBestCloudServer(string version) { return ConnectToRegion(CloudRegionCode.eu, version); }

    public static bool ConnectToRegion(CloudRegionCode region, string version)
    {
        if (connectionStateDetailed != PeerState.Uninitialized && connectionStateDetailed != PeerState.Disconnected)
        {
            Debug.LogWarning("ConnectToRegion() failed. Can only connect while in state 'Disconnected'. Current state: " + connectionStateDetailed);
            return false;
        }
        gameVersion = version;
        connectionStateDetailed = PeerState.Connecting;
        if (Unreachable) return true;
        Engine.NextFrame(() =>
        {
            if (connectionStateDetailed != PeerState.Connecting) return;
            networkingPeer.CloudRegion = region;
            connectionStateDetailed = PeerState.ConnectedToMaster;
            if (autoJoinLobby)
            {
                connectionStateDetailed = PeerState.JoinedLobby;
                Engine.SendToAll("OnJoinedLobby");
            }
            else Engine.SendToAll("OnConnectedToMaster");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (connectionStateDetailed == PeerState.Uninitialized || connectionStateDetailed == PeerState.Disconnected) return;
        LeaveCurrentRoom();
        connectionStateDetailed = PeerState.Disconnected;
        networkingPeer.CloudRegion = CloudRegionCode.none;
        Engine.NextFrame(() => Engine.SendToAll("OnDisconnectedFromPhoton"));
    }

    static bool CanEnterRoom { get { return connectionStateDetailed == PeerState.JoinedLobby || connectionStateDetailed == PeerState.ConnectedToMaster; } }

    static void Enter(Room target)
    {
        target.Add(player);
        room = target;
        connectionStateDetailed = PeerState.Joined;
        Engine.NextFrame(() => Engine.SendToAll("OnJoinedRoom"));
    }

    static void Fail(string callback, short code, string message)
    {
        Engine.NextFrame(() => Engine.SendToAll(callback, new object[] { new object[] { code, message } }));
    }

    /// <summary>Creates a room and joins it (a null name gets a new one); a taken name fails.</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnterRoom) return false;
        roomName = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString("N") : roomName;
        if (rooms.Any(r => r.name == roomName))
        {
            Fail("OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exist.");
            return true;
        }
        var created = new Room(roomName, roomOptions ?? new RoomOptions());
        rooms.Add(created);
        Enter(created);
        Engine.NextFrame(() => Engine.SendToAll("OnCreatedRoom"));
        return true;
    }

    /// <summary>Joins a room by name; an unknown, closed or full room fails.</summary>
    public static bool JoinRoom(string roomName)
    {
        if (!CanEnterRoom) return false;
        var target = rooms.FirstOrDefault(r => r.name == roomName);
        if (target == null) Fail("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
        else if (!target.open || target.IsFull) Fail("OnPhotonJoinRoomFailed", 32765, "Game full");
        else Enter(target);
        return true;
    }

    /// <summary>Joins an open, visible room that is not full and holds every expected property; with none, fails.</summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!CanEnterRoom) return false;
        var target = rooms.FirstOrDefault(r => r.open && r.visible && !r.IsFull
            && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers)
            && (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(p => Equals(r.customProperties[p.Key], p.Value))));
        if (target == null) Fail("OnPhotonRandomJoinFailed", 32760, "No match found");
        else Enter(target);
        return true;
    }

    static void LeaveCurrentRoom()
    {
        if (room == null) return;
        room.Remove(player);
        if (room.playerCount == 0) rooms.Remove(room);
        room = null;
    }

    /// <summary>The rooms the lobby lists: the visible ones, with their lobby properties.</summary>
    public static RoomInfo[] GetRoomList()
    {
        return rooms.Where(r => r.visible).Select(r => r.Listing()).ToArray();
    }

    /// <summary>Makes the host's prefab registered under the name as a networked object of the local player:
    /// its PhotonView gets a view id, the owner and the data, then its scripts get OnPhotonInstantiate.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        return Spawn(prefabName, position, rotation, data, player);
    }

    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, PhotonPlayer owner)
    {
        var prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
            return null;
        }
        // The prefab's view carries the new id, owner and data while it is copied, so the copy's Awake sees them.
        var prefabView = prefab.GetComponent<PhotonView>();
        prefabView.viewID = PhotonView.NextViewId();
        prefabView.owner = owner;
        prefabView.instantiationData = data;
        prefabView.prefabName = prefabName;
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        instantiated.Add(go);
        var view = go.GetComponent<PhotonView>();
        var info = new PhotonMessageInfo { sender = owner, timestamp = time, photonView = view };
        foreach (var script in go.GetComponents<MonoBehaviour>()) Engine.CallMethod(script, "OnPhotonInstantiate", info);
        return go;
    }

    /// <summary>Destroys every networked object the player instantiated, active or not.</summary>
    internal static void DestroyObjectsOf(PhotonPlayer owner)
    {
        foreach (var go in instantiated.Where(g => g != null && g.GetComponent<PhotonView>().owner == owner)) UnityEngine.Object.Destroy(go);
    }

    public static void LoadLevel(string levelName) { SceneManager.LoadScene(levelName); }

    /// <summary>The server side's own calls: what other players and the network do. Game code never calls them.</summary>
    public static class Cloud
    {
        /// <summary>A room another player made (with its players, on the given teams in turn), in the lobby's list from the next frame.</summary>
        public static Room AddRoom(string roomName, byte maxPlayers, int players, Hashtable properties, string[] lobbyProperties, bool visible = true, params PlayerExtension.Team[] teams)
        {
            var made = new Room(roomName, new RoomOptions { MaxPlayers = maxPlayers, IsVisible = visible, CustomRoomProperties = properties, CustomRoomPropertiesForLobby = lobbyProperties });
            for (int i = 0; i < players; i++)
            {
                var other = new PhotonPlayer(false, nextPlayerId++) { name = roomName + (i + 1) };
                var team = teams.Length > 0 ? teams[i % teams.Length] : PlayerExtension.Team.none;
                // Its client set its card on joining, as NetworkManager.OnJoinedRoom does, and its team.
                other.customProperties[PlayerLocalInfoExtensions.LOCAL_INFO_KEY] = Newtonsoft.Json.JsonConvert.SerializeObject(new PlayerInfo { playerId = other.ID, name = other.name, team = team });
                other.customProperties[PlayerExtension.TEAM_KEY] = (byte)team;
                made.Add(other);
            }
            rooms.Add(made);
            if (insideLobby) Engine.NextFrame(() => Engine.SendToAll("OnReceivedRoomListUpdate"));
            return made;
        }

        /// <summary>Another player joins the room this client is in; the room's scripts hear of it in the next frame.</summary>
        public static PhotonPlayer JoinPlayer(string playerName)
        {
            var joined = new PhotonPlayer(false, nextPlayerId++) { name = playerName };
            room.Add(joined);
            Engine.NextFrame(() => Engine.SendToAll("OnPhotonPlayerConnected", joined));
            return joined;
        }

        /// <summary>Another player's client instantiates a networked prefab: this client makes its copy (not its own).</summary>
        public static GameObject Instantiate(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
        {
            return Spawn(prefabName, position, rotation, data, owner);
        }

        /// <summary>An RPC of this client that the cloud carried to another player's client (the owner of the view it was called on).</summary>
        public class Delivery
        {
            public PhotonPlayer receiver;
            public string methodName;
            public object[] parameters;
        }

        /// <summary>This client's RPCs that reached other players' clients, in order.</summary>
        public static readonly List<Delivery> Delivered = new List<Delivery>();

        /// <summary>Another player's client calls an RPC on a view; this client receives it.</summary>
        public static void RPC(PhotonPlayer sender, PhotonView view, string methodName, params object[] parameters)
        {
            Engine.UserCall(() => view.Receive(methodName, parameters, sender));
        }

        /// <summary>Another player leaves the room: all its networked objects go with it, and the room's scripts hear of it in the next frame.</summary>
        public static void LeavePlayer(PhotonPlayer left)
        {
            room.Remove(left);
            DestroyObjectsOf(left);
            Engine.NextFrame(() => Engine.SendToAll("OnPhotonPlayerDisconnected", left));
        }

        /// <summary>The connection drops, as when the network goes.</summary>
        public static void DropConnection()
        {
            if (!connected) return;
            LeaveCurrentRoom();
            connectionStateDetailed = PeerState.Disconnected;
            networkingPeer.CloudRegion = CloudRegionCode.none;
            Engine.NextFrame(() =>
            {
                Engine.SendToAll("OnConnectionFail", DisconnectCause.DisconnectByServerTimeout);
                Engine.SendToAll("OnDisconnectedFromPhoton");
            });
        }
    }

    public static int GetPing() { return connected ? PingMilliseconds : 0; }

    /// <summary>Forgets the connection (a new run of the game).</summary>
    public static void Reset()
    {
        connectionStateDetailed = PeerState.Uninitialized;
        networkingPeer.CloudRegion = CloudRegionCode.none;
        rooms.Clear();
        instantiated.Clear();
        Cloud.Delivered.Clear();
        room = null;
        autoJoinLobby = true;
        BackgroundTimeout = 60f;
        player = new PhotonPlayer(true, 1);
    }
}

namespace Photon
{
    // PUN's namespace of its MonoBehaviour bases; GameBasic.cs imports it and uses nothing of it.
}
