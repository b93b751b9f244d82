using UnityEngine;
using UnityEngine.EventSystems;

namespace Mirinia.Inputcontrol
{
    /// <summary>
    /// The on-screen movement stick: dragging away from where it was touched gives a direction (up to
    /// its radius), letting go centres it.
    /// </summary>
    public class LFJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        [SerializeField] private float radius = 100f;
        private Vector2 origin;

        /// <summary>
        /// The stick's direction, each axis from -1 to 1.
        /// </summary>
        public Vector2 Value { get; private set; }

        public void OnPointerDown(PointerEventData eventData)
        {
            origin = eventData.position;
            Value = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 offset = (eventData.position - origin) * (1f / radius);
            Value = offset.magnitude > 1f ? offset * (1f / offset.magnitude) : offset;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Value = Vector2.zero;
        }
    }
}
