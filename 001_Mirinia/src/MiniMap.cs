using UnityEngine;

/// <summary>
/// The mini-map's camera: it stays over its target (the local player) at its own height.
/// </summary>
public class MiniMap : MonoBehaviour
{
    [SerializeField] private float height = 30f;
    private Transform target;

    public void SetMiniMapTarget(GameObject targetObject)
    {
        target = targetObject.transform;
    }

    void LateUpdate()
    {
        if (target == null)
            return;
        transform.position = target.position + Vector3.up * height;
    }
}
