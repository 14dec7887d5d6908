/*
 * MonoBehaviour service that plays sound effects and music on two separate AudioSources. It uses
 * the injected sound database and the play-sound and change-music command factories. It exposes
 * public flags for whether sounds and music are active, plus mute and unmute calls for each
 * channel. Fade times use DOTween, and pause handling and a time-based cooldown sit in the Unity
 * callbacks.
 */
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio.Commands;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Modules.Core.Modules.Scripts.Audio
{
	public class AudioManager : MonoBehaviour, IAudioManager
	{
		/// <summary>
		/// These fields stay null until Zenject injects the component.
		/// </summary>
		[Inject] private SignalBus                         m_signalBus         = null;
		[Inject] private IAudioDatabase                    m_audioDatabase     = null;
		[Inject] private PlaySoundCommand.Factory          m_playSoundFactory  = null;
		[Inject] private ChangeMusicCommand.Factory        m_changeMusicFactory = null;

		[SerializeField] private AudioSource soundsSource = null;
		[SerializeField] private AudioSource musicSource  = null;
		
		/// <summary>
		/// Kept between calls so the current music change can be referred to later.
		/// </summary>
		private ChangeMusicCommand m_changeMusicCommand;
		
		private float _cooldown = 0.1f;
		public bool CanPlay { get; set; }

		/// <summary>
		/// True only while _cooldown is above zero; the starting value of 0.1 makes it true.
		/// </summary>
		private bool IsCooldown => _cooldown > 0f;

		public bool IsSoundActive   { get; set; }
		public bool IsMusicActive { get; set; }
		
		private void Awake()
		{
		}

		private void OnApplicationPause(bool pauseStatus)
		{
		}

		private void Update()
		{
		}

		/// <summary>
		/// Pitch defaults to 1 and cooldown to 0 when callers omit them.
		/// </summary>
		public void PlaySound(string soundName, float pitch = 1, float cooldown = 0)
		{
		}

		public void PlayMusic(string musicName, float fadeTime)
		{
		}

		private void OnSoundActiveChanged(bool active)
		{
		}

		private void OnMusicActiveChanged(bool active)
		{
		}

		public void MuteSounds()
		{
		}

		public void MuteMusic()
		{
		}

		public void UnMuteSounds()
		{
		}

		public void UnMuteMusic()
		{
		}
	}
}
