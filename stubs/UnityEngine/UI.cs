// Engine stand-in (not Unity): UnityEngine.UI (Image, Text, Button, Slider) and UnityEngine.Events.
// A button is pressed by invoking its onClick, as the host does for a tap.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : MonoBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// In this stub minValue and maxValue are plain fields, so changing them leaves value as it
        /// was. Unity's Slider clamps the current value again when either bound is set.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        float _value;

        // Kept inside minValue..maxValue.
        public float value
        {
            get { return _value; }
            set { _value = Math.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();

        public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in listeners.ToArray()) call(arg0, arg1); }
    }
}
