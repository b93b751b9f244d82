// Stand-in for Unity's UI (not Unity's code): the components hold their values and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Unlike Unity's UnityEvent, this stub has no AddListener or RemoveListener, so nothing can
    /// subscribe through it and Invoke runs an empty list.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public SpriteState spriteState { get; set; }
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        /// <summary>A click on an active, interactable button raises onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The stub ignores which pointer button clicked, and its PointerEventData has no
            // button; Unity's Button reacts only to the left button.
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>A click on an active, interactable toggle switches it.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, the pointer button is ignored here, while Unity's Toggle switches
            // only on a left click.
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }

        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; toggleGroup?.toggles.Add(this); }
        }
        /// <summary>A change raises onValueChanged; switching one on in a group switches the others off.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                if (!value && toggleGroup != null && !toggleGroup.allowSwitchOff && toggleGroup.toggles.All(t => t == this || !t.isOn)) return;
                on = value;
                if (on && toggleGroup != null)
                    foreach (var other in toggleGroup.toggles.Where(t => t != this && t.isOn).ToList()) { other.on = false; other.onValueChanged.Invoke(false); }
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public float value
        {
            get { return current; }
            set
            {
                var v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        string current = "";
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        public string text
        {
            get { return current; }
            set
            {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == current) return;
                current = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }
}

namespace UnityEngine
{
}
