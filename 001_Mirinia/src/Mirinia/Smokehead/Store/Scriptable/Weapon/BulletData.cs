/*
 * Bullet accessory that adds its bullet kind, its whole type and the pool used for its spent
 * shells to the inherited stat deltas.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    [Serializable]
    public class BulletData : Accessories
    {
        [SerializeField]
        private BulletType bulletType;
        public BulletType BulletType { get => bulletType; set => bulletType = value; }

        [SerializeField]
        private BulletWholeType bulletWholeType;
        public BulletWholeType BulletWholeType { get => bulletWholeType; set => bulletWholeType = value; }

        [SerializeField]
        private PoolType bulletShellPoolType;
        /// <summary>
        /// Exposed under the name PoolType although it holds the shell pool type.
        /// </summary>
        public PoolType PoolType { get => bulletShellPoolType; set => bulletShellPoolType = value; }


    }
}
