using UnityEngine;

namespace Mirinia.Smokehead.Weapon
{
    /// <summary>
    /// A thrown grenade: it flies to the point it was thrown at, explodes when its time is up and
    /// goes back to its pool.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class GrenadeProjectile : MonoBehaviour
    {
        [SerializeField] private AudioClip throwClip;
        [SerializeField] private float flyTime = 1f;
        [SerializeField] private float explosionTime = 2f;
        private Vector3 startPoint;
        private float thrownAt;

        public Vector3 HitPoint { get; set; }
        public int PlayerIdWhoFired { get; set; }
        public bool HasExploded { get; private set; }

        void OnEnable()
        {
            startPoint = transform.position;
            thrownAt = Time.time;
            HasExploded = false;
        }

        public void PlayThrowAudio()
        {
            GetComponent<AudioSource>().PlayOneShot(throwClip);
        }

        void Update()
        {
            float flown = (Time.time - thrownAt) / flyTime;
            transform.position = Vector3.Lerp(startPoint, HitPoint, flown);
            if (Time.time - thrownAt >= explosionTime)
            {
                HasExploded = true;
                gameObject.Recycle();
            }
        }
    }
}
