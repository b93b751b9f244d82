// Stand-in for the object pool plug-in (PathologicalGames' namespace, and the Spawn/Recycle calls on prefabs the game
// makes): a spawned copy of a prefab is taken from its pool of recycled copies, or made when the pool is empty; a
// recycled copy is put away (deactivated) for the next spawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
}

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Vector3 position) { return Spawn(prefab, position, prefab.transform.rotation); }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pools.TryGetValue(prefab, out var pool)) pools[prefab] = pool = new List<GameObject>();
        pool.RemoveAll(o => o == null);
        var copy = pool.Find(o => !o.activeSelf);
        if (copy == null)
        {
            copy = Object.Instantiate(prefab, position, rotation);
            copy.SetActive(false);
            pool.Add(copy);
            prefabOf[copy] = prefab;
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy;
    }

    /// <summary>Puts a spawned copy away; anything else is destroyed.</summary>
    public static void Recycle(this GameObject obj)
    {
        if (prefabOf.ContainsKey(obj)) obj.SetActive(false);
        else Object.Destroy(obj);
    }
}
