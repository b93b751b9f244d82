/*
 * On each enable, waits waitTime seconds, then lowers the canvas group's alpha by alphaSpeed per
 * second to zero and raises GAME_MODE_ANIMATION_OVER. Alpha is never restored here.
 */
using UnityEngine;
using System.Collections;

namespace Mirinia.Smokehead.GamePlayUI {
	public class GameModeSprite : PanelBase {
		[SerializeField]
		CanvasGroup gameModeCanvasGroup;
		[SerializeField]
		float waitTime;
		[SerializeField]
		float alphaSpeed;

		void OnEnable()
		{
			StartCoroutine (LerpAlpha ());
		}

		IEnumerator LerpAlpha()
		{
			yield return new WaitForSeconds (waitTime);
			while (gameModeCanvasGroup.alpha>0)
			{
				gameModeCanvasGroup.alpha -= Time.deltaTime * alphaSpeed;
				yield return null;
			}
			InvokeEvent (UIActionType.GAME_MODE_ANIMATION_OVER,null);
		}
	}
}
