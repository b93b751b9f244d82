// Stand-in for Photon PUN (classic) (not Photon's code): networked objects of this one client. Instantiate makes the
// host's prefab with a PhotonView (view id, owner, instantiation data) and calls OnPhotonInstantiate; RPC calls the
// [PunRPC] method of that name on the view's object: All, AllViaServer and MasterClient (this client is the master of
// a room it is alone in) reach it on this client, Others does not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
    AllViaServer,
    AllBufferedViaServer
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
    public double timestamp;
    public PhotonView photonView;
}

/// <summary>What a view writes for the other clients and reads back from them, in order.</summary>
public class PhotonStream
{
    readonly Queue<object> data = new Queue<object>();
    public bool isWriting { get; }
    public void SendNext(object obj) { data.Enqueue(obj); }
    public object ReceiveNext() { return data.Dequeue(); }
}

public class PhotonView : MonoBehaviour
{
    // Scene views take the ids below 1001 (a scene sets them); instantiated views count from 1001.
    static int nextViewId = 1001;
    public int viewID;
    public PhotonPlayer owner;
    public object[] instantiationData;
    public bool isMine { get { return owner == null || owner.isLocal; } }
    public string prefabName;

    /// <summary>Calls the [PunRPC] method of that name on this object's scripts for the targets this client is among;
    /// on another player's object it also reaches that player's client (PhotonNetwork.Cloud.Delivered).</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!isMine && (target != PhotonTargets.MasterClient || owner == PhotonNetwork.masterClient))
            PhotonNetwork.Cloud.Delivered.Add(new PhotonNetwork.Cloud.Delivery { receiver = owner, methodName = methodName, parameters = parameters });
        bool here = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered
            && (target != PhotonTargets.MasterClient || PhotonNetwork.isMasterClient);
        if (!here) return;
        Engine.UserCall(() => Receive(methodName, parameters, PhotonNetwork.player));
    }

    /// <summary>An RPC arriving from a player (this client's own, or another's through the cloud's side).</summary>
    internal void Receive(string methodName, object[] parameters, PhotonPlayer sender)
    {
        bool found = false;
        foreach (var script in GetComponents<MonoBehaviour>())
            foreach (var m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                         .Where(m => m.Name == methodName && m.IsDefined(typeof(PunRPC))))
            {
                var ps = m.GetParameters();
                var args = ps.Length == parameters.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo)
                    ? parameters.Concat(new object[] { new PhotonMessageInfo { sender = sender, timestamp = PhotonNetwork.time, photonView = this } }).ToArray()
                    : parameters;
                if (ps.Length != args.Length) continue;
                found = true;
                m.Invoke(script, args);
            }
        if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute.");
    }

    /// <summary>Destroys every object this view's owner instantiated.</summary>
    public void DestroyAll()
    {
        PhotonNetwork.DestroyObjectsOf(owner);
    }

    internal static int NextViewId() { return nextViewId++; }
}
