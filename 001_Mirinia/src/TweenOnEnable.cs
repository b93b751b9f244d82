/*
 * Triggers the attached EasyTween's open/close animation on every enable and every disable.
 */
using UnityEngine;

public class TweenOnEnable : MonoBehaviour
{

	public EasyTween easyTween;

	private void OnEnable()
	{
		easyTween.OpenCloseObjectAnimation();
	}

	private void OnDisable()
	{
		easyTween.OpenCloseObjectAnimation();
	}
}
