/*
 * Set starts a shake; each Update offsets the local position from the rest position taken in Awake
 * by a random point within shakeAmount, and lowers the amount by decreaseFactor per second.
 */
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// Shakes the camera by an amount that dies away at the given rate.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        private Vector3 restPosition;
        private float shakeAmount;
        private float decreaseFactor;

        void Awake()
        {
            restPosition = transform.localPosition;
        }

        public void Set(float shakeAmount, float shakeDecreaseFactor)
        {
            this.shakeAmount = shakeAmount;
            decreaseFactor = shakeDecreaseFactor;
        }

        void Update()
        {
            if (shakeAmount <= 0f)
                return;
            transform.localPosition = restPosition + Random.insideUnitSphere * shakeAmount;
            shakeAmount -= Time.deltaTime * decreaseFactor;
            // At zero the camera returns exactly to rest: 0.5 at factor 1 lasts about half a
            // second.
            if (shakeAmount <= 0f)
            {
                shakeAmount = 0f;
                transform.localPosition = restPosition;
            }
        }
    }
}
