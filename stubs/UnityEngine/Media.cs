// Stand-in for Unity's audio, particles, canvas groups, layout and editor attributes: AudioSource keeps its clip and
// volume and logs what it plays; a particle system keeps whether it plays; LayoutGroup and
// LayoutRebuilder do nothing (nothing is drawn); ContextMenu, PropertyAttribute and FormerlySerializedAs
// are markers.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log($"[Audio] {name} plays {(clip != null ? clip.name : "nothing")} at volume {volume:0.##}{(mute ? " (muted)" : "")}");
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) =>
            Debug.Log($"[Audio] {name} plays {(oneShot != null ? oneShot.name : "nothing")} once{(mute ? " (muted)" : "")}");

        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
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
    public class HorizontalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : LayoutGroup { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
