/*
 * Plain data shapes for bundle offers. ServerData wraps a decrypted server reply whose data field
 * is itself a JSON string, and that string deserializes into BundleData entries, each holding
 * LocalBundleData items, on the bundle screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.SimpleAndroidNotifications;
using Newtonsoft.Json;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.UI.Screen;

public class ServerData
{
    public string error;
    public string version;
    public string data;
}

[Serializable]
public class BundleData
{
    public string name;
    public string id;
    public CostType costType;
    public int bundlePrice;
    public int levelToUnlock;
    public bool purchased;
    public string originaleValue;
    public  List<LocalBundleData> localBundleItems;
}
[Serializable]
public class LocalBundleData
{
    public string itemId;
    public string itemDescription;
    public BundleItemCategory itemCategory;
}
