/*
 * Spins its RectTransform around the Z axis at speed degrees per second, in a coroutine started in
 * Awake that loops while the object is active.
 */
using UnityEngine;
using System.Collections;

public class LoadingAnimation : MonoBehaviour {

	RectTransform m_RectTransform;
	[SerializeField]
	float speed;
	void Awake () {
		m_RectTransform = GetComponent<RectTransform>();
		StartCoroutine (UpdateTween ());
	}

	IEnumerator UpdateTween()
	{
		while(true)
		{
			m_RectTransform.Rotate(Vector3.forward*speed*Time.deltaTime);
			yield return null;
		}
	}
}
