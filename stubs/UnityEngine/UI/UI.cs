// Stand-in for UnityEngine.UI and the IMGUI button: the widgets keep their values and raise their
// events; nothing is drawn. GUI.Button answers true once for a label the start program clicked.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public Type type { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        private bool m_isOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => m_isOn;
            set
            {
                if (m_isOn == value)
                    return;
                m_isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value) => m_isOn = value;
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        private float m_value;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => m_value;
            set
            {
                var clamped = Mathf.Clamp(value, minValue, maxValue);
                if (m_value == clamped)
                    return;
                m_value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<Action> m_listeners = new List<Action>();
        public void AddListener(Action call) => (m_listeners ??= new List<Action>()).Add(call);
        public void RemoveListener(Action call) => m_listeners?.Remove(call);
        public void RemoveAllListeners() => m_listeners?.Clear();
        public void Invoke() { foreach (var l in (m_listeners ?? new List<Action>()).ToArray()) l(); }
    }

    [Serializable]
    public class UnityEvent<T>
    {
        [NonSerialized] private List<Action<T>> m_listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => (m_listeners ??= new List<Action<T>>()).Add(call);
        public void RemoveListener(Action<T> call) => m_listeners?.Remove(call);
        public void RemoveAllListeners() => m_listeners?.Clear();
        public void Invoke(T value) { foreach (var l in (m_listeners ?? new List<Action<T>>()).ToArray()) l(value); }
    }
}

namespace UnityEngine
{
    public static class GUI
    {
        private static readonly HashSet<string> s_clicked = new HashSet<string>();

        // The start program's click on an IMGUI button: the next OnGUI pass sees it pressed.
        public static void Click(string label) => s_clicked.Add(label);

        public static IEnumerable<string> Pending => s_clicked;

        public static bool Button(Rect position, string text) => s_clicked.Remove(text);
    }
}
