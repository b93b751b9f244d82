// Stand-in for Photon PUN (classic) (not Photon's code): one client in this process. Connecting reaches a master
// server of the chosen region and joins the lobby; callbacks go by name to every MonoBehaviour of the active objects,
// one frame after the call that causes them. The setting SMOKEHEAD_PHOTON_UNREACHABLE=1 makes every connect hang
// in Connecting, as when the cloud does not answer. The project's own PUN enums and interfaces (Enums.cs,
// PunInterfaces.cs, ExitGames/) are used, not redefined.
using System;
using UnityEngine;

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

    static bool Unreachable { get { return Environment.GetEnvironmentVariable("SMOKEHEAD_PHOTON_UNREACHABLE") == "1"; } }

    /// <summary>Connects to the region the settings name; this stand-in's settings region is eu.</summary>
    public static bool ConnectUsingSettings(string version) { return ConnectToRegion(CloudRegionCode.eu, version); }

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
        connectionStateDetailed = PeerState.Disconnected;
        networkingPeer.CloudRegion = CloudRegionCode.none;
        Engine.NextFrame(() => Engine.SendToAll("OnDisconnectedFromPhoton"));
    }

    public static int GetPing() { return connected ? PingMilliseconds : 0; }

    /// <summary>Forgets the connection (a new run of the game).</summary>
    public static void Reset()
    {
        connectionStateDetailed = PeerState.Uninitialized;
        networkingPeer.CloudRegion = CloudRegionCode.none;
        autoJoinLobby = true;
        BackgroundTimeout = 60f;
        player = new PhotonPlayer(true, 1);
    }
}
