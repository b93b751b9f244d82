using UnityEngine;

/// <summary>
/// The scene object SetStoreUI refers to for the store's gun items. Nothing in the game calls it:
/// the gun list is built by WeaponScreen.
/// </summary>
public class GunItemManager : MonoBehaviour
{
}
