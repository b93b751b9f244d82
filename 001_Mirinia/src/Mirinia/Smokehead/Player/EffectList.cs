/*
 * Serializable set of prefab slots holding one impact effect and one bullet-hole effect for each
 * surface material, plus blood.
 */
using UnityEngine;
namespace Mirinia.Smokehead.Player
{
	[System.Serializable]
	public struct EffectList{
		public GameObject blood;
		/// <summary>
		/// The cement, metal and wood slots are hidden from the inspector but stay serialized as
		/// public fields.
		/// </summary>
		[HideInInspector]
		public GameObject cement;
		[HideInInspector]
		public GameObject metal;
		[HideInInspector]
		public GameObject wood;
		public GameObject glass;
		public GameObject tin;
		public GameObject container;
		public GameObject vehicle;
		public GameObject cardBoard;
		public GameObject pipe;
		public GameObject acDuct;
		public GameObject netFence;
		public GameObject plastic;
		public GameObject polythene;

		/// <summary>
		/// Cement, metal and wood bullet holes are hidden the same way; blood has no bullet-hole
		/// slot.
		/// </summary>
		[HideInInspector]
		public GameObject bulletHoleCement;
		[HideInInspector]
		public GameObject bulletHoleMetal;
		[HideInInspector]
		public GameObject bulletHoleWood;
		
		public GameObject bulletHoleGlass;
		public GameObject bulletHoleTin;
		public GameObject bulletHoleContainer;
		public GameObject bulletHoleVehicle;
		public GameObject bulletHoleCardBoard;
		public GameObject bulletHolePipe;
		public GameObject bulletHoleACDuct;
		public GameObject bulletHoleNetFence;
		public GameObject bulletHolePlastic;
		public GameObject bulletHolePolythene;
		
	}
}
