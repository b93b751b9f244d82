// Stand-in for Photon PUN (classic) (not Photon's code): the rooms of the one cloud region this client is in.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>A room as the lobby lists it: only the properties the room shows in the lobby.</summary>
public class RoomInfo
{
    public string name { get; protected set; }
    public int playerCount { get; protected set; }
    public byte maxPlayers { get; protected set; }
    public bool open { get; protected set; } = true;
    public bool visible { get; protected set; } = true;
    public Hashtable customProperties { get; protected set; } = new Hashtable();
}

/// <summary>A room on the cloud; the one the client is in is PhotonNetwork.room.</summary>
public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal string[] propertiesListedInLobby = new string[0];
    internal PhotonPlayer master;

    internal Room(string name, RoomOptions options)
    {
        this.name = name;
        maxPlayers = options.MaxPlayers;
        open = options.IsOpen;
        visible = options.IsVisible;
        if (options.CustomRoomProperties != null)
            foreach (var pair in options.CustomRoomProperties) customProperties[pair.Key] = pair.Value;
        propertiesListedInLobby = options.CustomRoomPropertiesForLobby ?? new string[0];
    }

    internal void Add(PhotonPlayer player)
    {
        players.Add(player);
        if (master == null) master = player;
        playerCount = players.Count;
    }

    internal void Remove(PhotonPlayer player)
    {
        players.Remove(player);
        if (master == player) master = players.FirstOrDefault();
        playerCount = players.Count;
    }

    internal bool IsFull { get { return maxPlayers != 0 && playerCount >= maxPlayers; } }

    /// <summary>Merges the given properties (a null value removes its key) and tells every script next frame.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var pair in propertiesToSet)
        {
            if (pair.Value == null) customProperties.Remove(pair.Key);
            else customProperties[pair.Key] = pair.Value;
        }
        Engine.NextFrame(() => Engine.SendToAll("OnPhotonCustomRoomPropertiesChanged", propertiesToSet));
    }

    /// <summary>What the lobby shows of this room.</summary>
    internal RoomInfo Listing()
    {
        var info = new ListedRoom(this);
        return info;
    }

    class ListedRoom : RoomInfo
    {
        public ListedRoom(Room room)
        {
            name = room.name;
            playerCount = room.playerCount;
            maxPlayers = room.maxPlayers;
            open = room.open;
            visible = room.visible;
            foreach (var key in room.propertiesListedInLobby)
                if (room.customProperties.ContainsKey(key)) customProperties[key] = room.customProperties[key];
        }
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
    public bool IsOpen = true;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
