/*
 * Pulses a CanvasGroup's alpha back and forth between minAlpha and maxAlpha while the object stays
 * active. It sets the alpha again every frame from game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class LerpCanvasAlpha : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    [SerializeField] private float speed;

    [SerializeField] private float minAlpha;
    [SerializeField] private float maxAlpha;


    private void OnEnable()
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        StartCoroutine(TweenAlpha());
    }

    private IEnumerator TweenAlpha()
    {
        while (true)
        {
            // The phase comes from Time.time, not from when the object was enabled. For example,
            // with min 0.2, max 1 and speed 2 this gives 0.7 at 0.5 s and 0.8 at 1.0 s.
            canvasGroup.alpha = PingPong(Time.time * speed / 2, minAlpha, maxAlpha);
            yield return null;
        }
    }

    float PingPong(float aValue, float aMin, float aMax)
    {
        return Mathf.PingPong(aValue, aMax - aMin) + aMin;
    }
}
