// A stand-in for Unity's UI, events and event-system interfaces, as the game's scripts use them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        /// <summary>
        /// This does nothing here; Unity resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        internal override Component CloneTo(GameObject owner)
        {
            Button copy = (Button)base.CloneTo(owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class ToggleGroup : Component
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        ToggleGroup toggleGroup;
        bool on;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public ToggleGroup group
        {
            get => toggleGroup;
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); }
        }

        /// <summary>Turning one on turns the others of its group off; onValueChanged fires when the value changes.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && toggleGroup != null)
                    foreach (Toggle other in toggleGroup.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        float current;
        /// <summary>
        /// Setting minValue or maxValue leaves the stored value unclamped here, while Unity's
        /// Slider re-clamps it at once. There is also no onValueChanged event and no wholeNumbers
        /// rounding.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
