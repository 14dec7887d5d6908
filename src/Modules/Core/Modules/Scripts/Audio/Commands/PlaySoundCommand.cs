/*
 * Plays one clip on an audio source. If the config has a resource name, the clip is loaded
 * synchronously from Resources; otherwise it is loaded asynchronously from the addressable
 * reference. Both paths end in PlaySound, which applies the config volume and the given pitch,
 * starts playback and reports completion right away rather than when the clip ends.
 */
using Raldetra.Core.Commands;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UniRx;
using Zenject;
using UnityEngine.AddressableAssets;

namespace Modules.Core.Modules.Scripts.Audio.Commands
{
    public class PlaySoundCommand : AbstractCommand
    {
        private readonly AudioSource _audioSource;
        private readonly AudioConfig _audioConfig;
        private readonly float _pitch;

        [Inject] private SignalBus _signalBus;

        public PlaySoundCommand(AudioSource audioSource, AudioConfig audioConfig, float pitch)
        {
            _audioSource = audioSource;
            _audioConfig = audioConfig;
            _pitch = pitch;
        }

        public override void Execute()
        {
            if (!string.IsNullOrEmpty(_audioConfig.audioClipName))
            {
                PlaySound(Resources.Load<AudioClip>(_audioConfig.audioClipName));
                // Returning here keeps the addressable path from running as well.
                return;
            }

            Addressables
                .LoadAssetAsync<AudioClip>(_audioConfig.audioClip)
                .Completed += OnLoadCompleted;
        }

        private void OnLoadCompleted(AsyncOperationHandle<AudioClip> handle)
        {
            PlaySound(handle.Result);
        }

        private void PlaySound(AudioClip audioClip)
        {
            _audioSource.clip = audioClip;
            _audioSource.volume = _audioConfig.volume;
            _audioSource.pitch = _pitch;
            _audioSource.Play();
            OnCompleted(true);
        }

        public class Factory : PlaceholderFactory<AudioSource, AudioConfig, float, PlaySoundCommand>
        {
        }
    }
}
