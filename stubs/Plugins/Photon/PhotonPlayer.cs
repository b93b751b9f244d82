// Stand-in for Photon PUN (classic) (not Photon's code): the players of this one client and their custom
// properties, and the ExitGames Hashtable they are kept in.
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's property table: a missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { return TryGetValue(key, out var value) ? value : null; }
            set { base[key] = value; }
        }
    }
}

public class PhotonPlayer
{
    public int ID { get; }
    public string name { get; set; } = "";
    public bool isLocal { get; }
    public ExitGames.Client.Photon.Hashtable customProperties { get; } = new ExitGames.Client.Photon.Hashtable();

    public PhotonPlayer(bool isLocal, int id)
    {
        this.isLocal = isLocal;
        ID = id;
    }

    /// <summary>Merges the given properties (a null value removes its key) and tells every script next frame.</summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
    {
        foreach (var pair in propertiesToSet)
        {
            if (pair.Value == null) customProperties.Remove(pair.Key);
            else customProperties[pair.Key] = pair.Value;
        }
        var changed = new object[] { this, propertiesToSet };
        Engine.NextFrame(() => Engine.SendToAll("OnPhotonPlayerPropertiesChanged", new object[] { changed }));
    }

    /// <summary>The player of the room (or the local player) with that id, or null.</summary>
    public static PhotonPlayer Find(int id)
    {
        foreach (var p in PhotonNetwork.playerList) if (p.ID == id) return p;
        return null;
    }

    public override string ToString() { return "#" + ID + " '" + name + "'"; }
}
