/*
 * After each enable, deactivates its GameObject once showTime seconds of scaled frame time have
 * passed, so re-enabling restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class GamePlayInfo : MonoBehaviour {

	public float showTime = 1f;

	void OnEnable()
	{
		StartCoroutine ("Show",showTime);
	}

	IEnumerator Show(float time)
	{
		float currentTime = 0;
		while(currentTime < time)
		{
			currentTime +=Time.deltaTime;
			yield return null;
		}
		gameObject.SetActive (false);
	}
}
