/*
 * Swaps the music on an audio source with a fade. Execute loads the configured clip through
 * Addressables. A UniRx coroutine then fades the volume from 1 to 0 over half the fade time,
 * switches and restarts the clip, and fades back to 1 over the other half. One disposable holds
 * the coroutine subscription; it is released when the fade finishes, before OnCompleted(true), or
 * early by Destroy.
 */
using System;
using System.Collections;
using Raldetra.Core.Commands;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UniRx;
using UnityEngine.AddressableAssets;
using Zenject;

namespace Modules.Core.Modules.Scripts.Audio.Commands
{
    public class ChangeMusicCommand : AbstractCommand
    {
        private readonly AudioSource _audioSource;
        private readonly AudioConfig _audioConfig;
        private readonly float m_fadeTime;

        private IDisposable _disposable;

        public ChangeMusicCommand(AudioSource audioSource, AudioConfig audioConfig, float fadeTime)
        {
            _audioSource = audioSource;
            _audioConfig = audioConfig;
            m_fadeTime = fadeTime;
        }

        public override void Execute()
        {
            Addressables
                .LoadAssetAsync<AudioClip>(_audioConfig.audioClip)
                .Completed += handle => OnLoadCompleted(handle.Result);
        }

        public void Destroy()
        {
            _disposable?.Dispose();
        }

        private void OnLoadCompleted(AudioClip audioClip)
        {
            // Stops any fade still running, so two coroutines never write the volume at once.
            _disposable?.Dispose();
            _disposable = Observable
                .FromCoroutine(_ => ChangeMusic(audioClip))
                .Subscribe(_ => OnChangeMusicCompleted());
        }

        private IEnumerator ChangeMusic(AudioClip audioClip)
        {
            // With m_fadeTime 2, each loop runs for about 1 second of frames; with 0 or less both
            // loops are skipped and the clip swaps at once.
            for (var t = 0f; t < m_fadeTime * 0.5f; t += Time.deltaTime)
            {
                _audioSource.volume = Mathf.Lerp(1f, 0f, t / (m_fadeTime * 0.5f));
                yield return null;
            }
            _audioSource.Stop();
            _audioSource.clip = audioClip;
            _audioSource.Play();
            for (var t = 0f; t < m_fadeTime * 0.5f; t += Time.deltaTime)
            {
                _audioSource.volume = Mathf.Lerp(0f, 1f, t / (m_fadeTime * 0.5f));
                yield return null;
            }
            // The loop exits before t reaches the half time, so the last lerp stays below 1; this
            // sets the exact end volume.
            _audioSource.volume = 1f;
        }

        private void OnChangeMusicCompleted()
        {
            _disposable?.Dispose();
            OnCompleted(true);
        }

        public class Factory : PlaceholderFactory<AudioSource, AudioConfig, float, ChangeMusicCommand>
        {
        }
    }
}
