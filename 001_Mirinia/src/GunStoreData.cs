/*
 * Serializable pair joining a gun's scriptable data with the player's full-body weapon entry.
 */
using UnityEngine;
using System;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.Player;

[Serializable]
public struct GunStoreData
{
	public GunScriptableData gunData;
	public PlayerFullBodyWeapon playerWeapon;
}
