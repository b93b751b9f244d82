/*
 * A Unity component whose enable and disable callbacks have empty bodies, so toggling it runs
 * nothing.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Interface;
using SampleClassLibrary;

namespace Mirinia.Smokehead.Player
{
	/// <summary>
	/// Player action handler.
	/// </summary>
	public class PlayerActionHandler:MonoBehaviour
	{
		void OnEnable(){
			
		}
		void OnDisable(){
			
		}
	}
}
