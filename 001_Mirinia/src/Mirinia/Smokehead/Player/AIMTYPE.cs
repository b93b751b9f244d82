/*
 * Aim modes: Normal, the zero default, and Zoom.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Interface;
namespace Mirinia.Smokehead.Player
{
	public enum AIMTYPE{
		Normal,Zoom
	}
}
