// Stand-in for Unity's audio, particles, canvas groups, layout and editor attributes: AudioSource keeps its clip and
// volume and logs what it plays and when it is muted or unmuted; a particle system keeps whether it plays (a force
// field its values); LayoutGroup, CanvasScaler, ScrollRect keep their values and LayoutRebuilder does nothing (nothing
// is drawn); ContextMenu, PropertyAttribute and FormerlySerializedAs are markers.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        private bool m_mute;
        /// <summary>
        /// Changing mute writes a log line in this stub, which Unity's AudioSource does not do;
        /// setting the value it already has logs nothing.
        /// </summary>
        public bool mute { get => m_mute; set { if (m_mute != value) Debug.Log($"[Audio] {name} {(value ? "muted" : "unmuted")}"); m_mute = value; } }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Unlike Unity, no sound is made and playback never ends by itself: isPlaying stays
            // true until Stop, whereas Unity clears it when a non-looping clip finishes. Play also
            // logs the clip and volume here.
            isPlaying = clip != null;
            Debug.Log($"[Audio] {name} plays {(clip != null ? clip.name : "nothing")} at volume {volume:0.##}{(mute ? " (muted)" : "")}");
        }

        public void Stop() => isPlaying = false;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float m_Alpha = 1f;

        public float alpha { get => m_Alpha; set => m_Alpha = value; }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class ParticleSystem : Component
    {
        public float m_Duration = 1f;

        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        /// <summary>
        /// withChildren is ignored in this stub, whereas Unity also plays the child particle
        /// systems when it is true.
        /// </summary>
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public MainModule main => new MainModule(this);
        public ExternalForcesModule externalForces => new ExternalForcesModule(this);
        public TriggerModule trigger => new TriggerModule(this);
        // The force fields and trigger colliders the modules were given.
        public readonly System.Collections.Generic.List<Component> m_Influences = new System.Collections.Generic.List<Component>();
        public readonly System.Collections.Generic.List<Component> m_TriggerColliders = new System.Collections.Generic.List<Component>();

        public struct MainModule
        {
            private readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) => m_system = system;
            public float duration => m_system.m_Duration;
        }

        public struct ExternalForcesModule
        {
            private readonly ParticleSystem m_system;
            internal ExternalForcesModule(ParticleSystem system) : this() => m_system = system;
            public MinMaxCurve multiplierCurve { get; set; }
            public bool enabled { get; set; }
            public void AddInfluence(ParticleSystemForceField field) => m_system.m_Influences.Add(field);
        }

        public struct TriggerModule
        {
            private readonly ParticleSystem m_system;
            internal TriggerModule(ParticleSystem system) => m_system = system;
            public void AddCollider(Component collider) => m_system.m_TriggerColliders.Add(collider);
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
        }
    }

    public class ParticleSystemForceField : Behaviour
    {
        public float gravity { get; set; }
        public float startRange { get; set; }
        public float endRange { get; set; } = 1f;
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.UI
{
    public class LayoutGroup : MonoBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing in this stub. Unity recalculates the layout under layoutRoot at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
