/*
 * Spins a model about the world up axis through its own position, continuously when
 * automaticRotation is set and by horizontal mouse drags when canRotate is set.
 */
using UnityEngine;

public class ModalRotation : MonoBehaviour
{

    public float rotationRate;

    private Transform trans;

    private GameObject obj;

    public bool automaticRotation;

    public bool canRotate;

    void OnEnable()
    {
        trans = transform;
        obj = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (obj.activeInHierarchy)
        {
            if (automaticRotation)
            {
                // RotateAround takes degrees, so rotationRate is degrees per second; at a rate of
                // 30 and 60 fps, each frame turns 0.5 degrees.
                trans.RotateAround(trans.position, Vector3.up, Time.deltaTime * rotationRate);
            }
            
        }
    }

    void OnMouseDrag()
    {
        if (canRotate)
        {
            Vector2 speed = new Vector2(UnityEngine.Input.GetAxis("Mouse X"), UnityEngine.Input.GetAxis("Mouse Y"));
            trans.Rotate(0, -speed.x * rotationRate, 0, Space.World);
        }
        
    }
}
