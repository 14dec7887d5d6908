/*
 * Lists audio clip keys and defines a serializable audio entry with a resource name, an
 * addressable clip and a volume.
 */
using UnityEngine.AddressableAssets;

namespace Modules.Core.Modules.Scripts.Audio
{
    public enum AudioClips
    {
        MusicIngame,
        SfxBtn
    }

    [System.Serializable]
    public class AudioConfig
    {
        public string audioClipName;
        public AssetReferenceAudioClip audioClip;
        public float volume;
    }
}
