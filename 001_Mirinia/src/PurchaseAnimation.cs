/*
 * After the first frame ends, finds where the purchase icon sits in the canvas and sets the
 * purchase tween to move from initPosition to that point along linear curves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseAnimation : MonoBehaviour
{
    [SerializeField]
    private Camera uiCamera;

    [SerializeField]
    private RectTransform canvasRectTransform;
    [SerializeField]
    private RectTransform purchaseIcon;

    [SerializeField]
    private EasyTween purchaseTween;
    [SerializeField]
    private Vector2 initPosition;

    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        Vector2 ViewportPosition = uiCamera.WorldToViewportPoint(purchaseIcon.transform.position);
        // Viewport coordinates (0 to 1) times canvas size, minus half the size, give an offset
        // from the canvas centre: a 1920x1080 canvas and viewport (0.75, 0.5) give (480, 0).
        Vector2 endPosition = new Vector2(ViewportPosition.x * canvasRectTransform.sizeDelta.x - canvasRectTransform.sizeDelta.x * 0.5f,ViewportPosition.y*canvasRectTransform.sizeDelta.y- canvasRectTransform.sizeDelta.y * 0.5f);
        purchaseTween.SetAnimationPosition(initPosition, endPosition,AnimationCurve.Linear(0,0,1,1),AnimationCurve.Linear(0, 0, 1, 1));
    }
} 
