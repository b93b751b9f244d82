/*
 * Takes pointer-down events with an empty handler, so they stop here instead of reaching a parent
 * handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DontHideOnTouch : MonoBehaviour, IPointerDownHandler
{

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
