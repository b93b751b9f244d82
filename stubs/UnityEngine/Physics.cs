// Stand-in for the Unity engine (not Unity's code): physics holds values only; a raycast hits nothing.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int NameToLayer(string layerName) { return 0; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
    }

    public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; set; } = true;
        public float height { get; set; } = 2f;
        public Vector3 velocity { get; private set; }
        /// <summary>Moves by the motion; nothing stands in the way.</summary>
        public void Move(Vector3 motion) { velocity = motion / Mathf.Max(Time.deltaTime, 1e-5f); transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public void AddForce(Vector3 force) { velocity += force; }
    }
}
