/*
 * Pairs a scene object with its gun-accessory kind; serializable so Unity can store it as a field.
 */
using UnityEngine;
using Mirinia.Smokehead.Store;

[System.Serializable]
public struct AccessorieStruct
{
	public GameObject obj;
	public GunAccessories accessoriesType;
}
