/*
 * Gives subclasses GameObject and Transform properties that read the component's own gameObject
 * and transform on first use and return the stored reference afterwards.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour that caches its GameObject and Transform.
/// </summary>
public class MiriniaMonoBehaviour : MonoBehaviour
{
    private GameObject cachedGameObject;
    private Transform cachedTransform;

    public GameObject GameObject
    {
        get
        {
            // Unity's overloaded == also counts a destroyed object as null.
            if (cachedGameObject == null)
            {
                cachedGameObject = gameObject;
            }
            return cachedGameObject;
        }
    }

    public Transform Transform
    {
        get
        {
            if (cachedTransform == null)
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }
}
