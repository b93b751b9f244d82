/*
 * Holds serialized references to the join-game, server-full and restart objects of the game panel.
 */
using UnityEngine;
using Mirinia.Smokehead;

namespace Mirinia.Smokehead.GamePlayUI {
	public class GamePanel : MonoBehaviour {

		[SerializeField]
		GameObject joinGame;
		[SerializeField]
		GameObject serverFull;
		[SerializeField]
		GameObject gameRestart;

		void OnEnable ()
		{
		}

		public void OnJoinGameButtonClick()
		{
		}
	}
}
