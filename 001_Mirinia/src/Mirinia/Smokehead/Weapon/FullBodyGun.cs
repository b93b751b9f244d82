using Mirinia.Smokehead.Store;
using UnityEngine;

namespace Mirinia.Smokehead.Weapon
{
    /// <summary>
    /// A gun of the full body (what others see): its texture, its attachments, muzzle flash, bullet
    /// ray and sounds.
    /// </summary>
    public class FullBodyGun : FullBodyWeapon
    {
        public GameObject muzzleFlash;
        public GameObject bulletRay;
        public Transform bulletSpawn;
        public AudioClip dryFireClip;
        public AudioClip reloadClip;
        [SerializeField] private Renderer gunRenderer;
        [SerializeField] private Transform scopeSpawn;
        [SerializeField] private Transform silencerSpawn;
        [SerializeField] private Transform tacticalDeviceSpawn;

        /// <summary>
        /// The Resources path of the gun's texture; an empty path keeps the model's own.
        /// </summary>
        public string SetTexturePath
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                    gunRenderer.material.mainTexture = Resources.Load<Texture2D>(value);
            }
        }

        /// <summary>
        /// Fits the attachment model found at the path into its place on the gun.
        /// </summary>
        public void SpawnAccessories(GunAccessoriesCategory category, string path)
        {
            Transform spawn = category == GunAccessoriesCategory.Scope ? scopeSpawn
                : category == GunAccessoriesCategory.Silencer ? silencerSpawn : tacticalDeviceSpawn;
            GameObject model = Resources.Load<GameObject>(path);
            if (model == null)
                return;
            GameObject accessory = Instantiate(model, spawn);
            accessory.transform.localPosition = Vector3.zero;
            accessory.transform.localRotation = Quaternion.identity;
        }
    }
}
