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
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        /// <summary>
        /// This is empty in this stub. Unity resizes the RectTransform to the sprite's native pixel
        /// size.
        /// </summary>
        public void SetNativeSize() { }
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

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        private bool m_isOn;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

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
        /// <summary>
        /// The range is fixed at 0 to 1 here, since neither bound has a setter. Unity's Slider lets
        /// minValue and maxValue be set.
        /// </summary>
        public float minValue { get; }
        public float maxValue { get; } = 1f;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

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
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> m_listeners = new List<UnityAction>();
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        public void AddListener(UnityAction call) => (m_listeners ??= new List<UnityAction>()).Add(call);
        public void RemoveListener(UnityAction call) => m_listeners?.Remove(call);
        public void RemoveAllListeners() => m_listeners?.Clear();
        public void Invoke()
        {
            foreach (var call in (m_PersistentCalls ?? new List<PersistentCall>()).ToArray()) call.Invoke();
            foreach (var l in (m_listeners ?? new List<UnityAction>()).ToArray()) l();
        }
    }

    // The prefab's wiring of a UnityEvent, as a prefab's JSON gives it ("m_PersistentCalls": [{"m_Target":
    // path, "m_MethodName": name, "m_BoolArgument": b}]): the public method of that name on a component of
    // the target, called with the bool when it takes one argument.
    [Serializable]
    public class PersistentCall
    {
        public GameObject m_Target;
        public string m_MethodName;
        public bool m_BoolArgument;

        /// <summary>
        /// Unity targets one chosen object and can pass several kinds of argument. This stub calls
        /// the first component on the GameObject that has a public method of that name, passing
        /// only the bool.
        /// </summary>
        internal void Invoke()
        {
            foreach (var component in m_Target.GetComponents<Component>())
                if (component.GetType().GetMethod(m_MethodName) is System.Reflection.MethodInfo method)
                {
                    method.Invoke(component, method.GetParameters().Length == 1 ? new object[] { m_BoolArgument } : null);
                    return;
                }
        }
    }

    [Serializable]
    public class UnityEvent<T>
    {
        [NonSerialized] private List<Action<T>> m_listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => (m_listeners ??= new List<Action<T>>()).Add(call);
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
