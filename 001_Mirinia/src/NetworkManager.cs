using System;
using UnityEngine;

/// <summary>
/// The game's link to Photon, kept across scenes: the chosen region, connecting (and joining the
/// lobby), and the message the profile scene reads when a match scene sends the player back.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public const string GAME_VERSION = "1.0";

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
        get { return PhotonNetwork.connected; }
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

    void OnJoinedLobby()
    {
        regionSelected = PhotonNetwork.networkingPeer.CloudRegion.ToString().ToUpperInvariant();
    }
}
