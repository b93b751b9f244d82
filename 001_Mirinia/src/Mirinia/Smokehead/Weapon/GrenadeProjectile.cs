using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using UnityEngine;

namespace Mirinia.Smokehead.Weapon
{
    /// <summary>
    /// A thrown grenade: it flies to the point it was thrown at in the grenade's fly time and
    /// explodes at its explosion time: its explosion comes from the pool, the thrower's client hits
    /// each player within the grenade's range with its damage, and the local player within range
    /// feels the shake. Then it goes back to its pool.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class GrenadeProjectile : MonoBehaviour
    {
        [SerializeField] private AudioClip throwClip;
        [SerializeField] private GrenadeScriptableData grenadeScriptableData;
        [SerializeField] private PoolType explosionPoolType;
        private Vector3 startPoint;
        private float thrownAt;

        public Vector3 HitPoint { get; set; }
        public int PlayerIdWhoFired { get; set; }

        void OnEnable()
        {
            startPoint = transform.position;
            thrownAt = Time.time;
        }

        public void PlayThrowAudio()
        {
            GetComponent<AudioSource>().PlayOneShot(throwClip);
        }

        void Update()
        {
            float flown = (Time.time - thrownAt) / grenadeScriptableData.FlyTime;
            transform.position = Vector3.Lerp(startPoint, HitPoint, flown);
            if (Time.time - thrownAt >= grenadeScriptableData.ExplosionTime)
            {
                Explode();
                gameObject.Recycle();
            }
        }

        void Explode()
        {
            GameManager.instance.GetPooledObject(explosionPoolType).Spawn(transform.position, Quaternion.identity);
            foreach (PlayerController player in FindObjectsOfType<PlayerController>())
            {
                if (!player.IsAlive || Vector3.Distance(player.Position, transform.position) > grenadeScriptableData.Range)
                {
                    continue;
                }
                // Only the thrower's client deals the damage, so each player is hit once.
                if (PlayerIdWhoFired == PhotonNetwork.player.ID)
                {
                    player.PhotonView.RPC("OnHit", PhotonTargets.AllViaServer, "Torso", transform.position, grenadeScriptableData.ItemID, (float)grenadeScriptableData.Damage, PlayerIdWhoFired);
                }
                if (player.PhotonView.isMine)
                {
                    GameManager.instance.ShakeCamera(grenadeScriptableData.ShakeCamera, grenadeScriptableData.ShakeDecreaseFactor);
                }
            }
        }
    }
}
