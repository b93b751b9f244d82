/*
 * Serializable link between a pool kind and its prefab.
 */
using UnityEngine;
using Mirinia.Smokehead.Store;
namespace Mirinia.Smokehead.ObjectPool
{
	[System.Serializable]
	public struct Pool{
		public PoolType poolType;
		public GameObject prefab;
	}
}
