/*
 * Animates a transform relative to the pose it had at Awake. The chosen channel's start value is
 * captured once and restored on every enable. A per-frame coroutine then either spins the object
 * or ping-pongs its scale between that start value and toValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LerpTransform : MonoBehaviour
{
    private Transform m_Transform;

    [SerializeField] private LerpType lerpType;

    private Vector3 startValue;
    [SerializeField] private Vector3 toValue;

    [SerializeField] private float speed;

    private void Awake()
    {
        m_Transform = transform;

        // Enum values not listed here fall to the POSITION branch through default.
        switch (lerpType)
        {
            case LerpType.POSITION:
            default:
                startValue = m_Transform.localPosition;
                break;
            case LerpType.ROTATION:
                startValue = m_Transform.localEulerAngles;
                break;
            case LerpType.SCALE:
                startValue = m_Transform.localScale;
                break;
        }
    }

    /// <summary>
    /// Restoring the captured value makes each enable start from the Awake pose rather than from
    /// wherever the previous run left it.
    /// </summary>
    private void OnEnable()
    {
        switch (lerpType)
        {
            case LerpType.POSITION:
            default:
                m_Transform.localPosition = startValue;
                break;
            case LerpType.ROTATION:
                m_Transform.localEulerAngles = startValue;
                break;
            case LerpType.SCALE:
                m_Transform.localScale = startValue;
                break;
        }
        StartCoroutine(LerpNow());
    }

    private IEnumerator LerpNow()
    {
        while (true)
        {
            float lerpSpeed = Time.time * speed / 2;
            switch (lerpType)
            {
                case LerpType.ROTATION:
                    // Here toValue is an angular rate in local space: (0,90,0) with speed 1 turns
                    // the object 90 degrees per second about Y.
                    m_Transform.Rotate(toValue * speed * Time.deltaTime);
                    break;
                case LerpType.SCALE:
                    // Each axis runs independently from startValue to toValue and back, all on the
                    // same game-time phase.
                    m_Transform.localScale = new Vector3(PingPong(lerpSpeed, startValue.x, toValue.x), PingPong(lerpSpeed, startValue.y, toValue.y), PingPong(lerpSpeed, startValue.z, toValue.z));
                    break;
            }

            yield return null;
        }
    }

    float PingPong(float aValue, float aMin, float aMax)
    {
        return Mathf.PingPong(aValue, aMax - aMin) + aMin;
    }
}
