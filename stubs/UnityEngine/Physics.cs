// Stand-in for the Unity engine (not Unity's code): no physics engine; a raycast meets colliders taken as spheres round their
// objects, and a character controller moves freely.
using System.Linq;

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
    }

    public static class Physics
    {

        /// <summary>The nearest collider of the mask's layers the ray meets within the distance; one the ray starts inside is not met, as in Unity.
        /// A character controller is the body's mover here, not a target.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var found = false;
            foreach (var c in Colliders(layerMask))
            {
                var center = c.transform.position;
                var r = c.Radius;
                var fromCenter = ray.origin - center;
                var b = Vector3.Dot(fromCenter, ray.direction);
                var inside = fromCenter.sqrMagnitude - r * r;
                if (inside <= 0 || b * b - inside < 0) continue;
                var t = -b - Mathf.Sqrt(b * b - inside);
                if (t < 0 || t > maxDistance) continue;
                maxDistance = t;
                found = true;
                var point = ray.GetPoint(t);
                hitInfo = new RaycastHit { point = point, normal = (point - center).normalized, distance = t, collider = c };
            }
            return found;
        }

        static System.Collections.Generic.IEnumerable<Collider> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !c.isTrigger && !(c is CharacterController) && (layerMask & (1 << c.gameObject.layer)) != 0);
        }
    }

    public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } internal virtual float Radius { get { return 0.5f; } } }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; internal override float Radius { get { return radius; } } }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; set; } = true;
        public Vector3 velocity { get; private set; }
        /// <summary>Moves by the motion; nothing stands in the way.</summary>
        public void Move(Vector3 motion) { velocity = motion / Mathf.Max(Time.deltaTime, 1e-5f); transform.position += motion; }
    }
}
