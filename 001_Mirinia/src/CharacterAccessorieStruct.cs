/*
 * Pairs a scene object with its character-accessory kind; serializable for Unity.
 */
using UnityEngine;
using Mirinia.Smokehead.Store;

[System.Serializable]
public struct CharacterAccessorieStruct
{
	public GameObject obj;
	public CharacterAccessories accessoriesType;
}
