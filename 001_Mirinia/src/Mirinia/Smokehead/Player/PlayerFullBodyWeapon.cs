/*
 * Serializable record tying a full-body weapon object to its weapon category and weapon type.
 */
using System;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Weapon;
 
namespace Mirinia.Smokehead.Player
{
	[Serializable]
	public struct PlayerFullBodyWeapon
	{
		public FullBodyWeapon weapon;
		public WeaponCategory weaponCategory;
		public WeaponType weaponType;
	}
}
