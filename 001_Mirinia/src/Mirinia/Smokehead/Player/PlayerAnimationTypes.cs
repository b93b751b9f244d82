/*
 * Animation events for a player, from weapon drop and take to reload, grenade, death and knife.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Interface;
using Mirinia.Smokehead.Weapon;
using Mirinia.Smokehead.ObjectPool;
using Mirinia.Smokehead.Store;
namespace Mirinia.Smokehead.Player
{
	public enum PlayerAnimationTypes
		{
			DROP_WEAPON,
			TAKE_WEAPON,
			RELOAD_COMPLETED,
			GRENADE_FIRE,
			DIE,
			KNIFE_FIRE
	}
}
