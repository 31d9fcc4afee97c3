// Stand-in for UnityEngine.UI and UnityEngine.Events: the widgets keep what the scripts set and draw
// nothing; the host's click invokes a Button's onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Behaviour { public string text = ""; }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Setting a new value calls the listeners, as a drag does.</summary>
        public float value
        {
            get { return current; }
            // No clamp to a range here, unlike Unity's Slider, which keeps the value between its
            // minimum and maximum (0 and 1 by default) before calling listeners.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
