using UnityEngine;

/// <summary>
/// Holder of the store's items in a scene; DataManager keeps the slot.
/// </summary>
public class StoreItemsManager : MonoBehaviour
{
}
