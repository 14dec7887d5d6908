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
		[Inject] private Model.User.User                   m_user              = null;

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

		private bool m_isSoundActive;
		private bool m_isMusicActive;

		/// <summary>
		/// The player's settings: switching one mutes or unmutes its channel.
		/// </summary>
		public bool IsSoundActive   { get => m_isSoundActive; set { m_isSoundActive = value; OnSoundActiveChanged(value); } }
		public bool IsMusicActive { get => m_isMusicActive; set { m_isMusicActive = value; OnMusicActiveChanged(value); } }
		
		private void Awake()
		{
			CanPlay = true;
			IsSoundActive = m_user.Data.SoundEnabled;
			IsMusicActive = m_user.Data.SoundEnabled;
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			OnSoundActiveChanged(!pauseStatus && IsSoundActive);
			OnMusicActiveChanged(!pauseStatus && IsMusicActive);
		}

		private void Update()
		{
			_cooldown -= Time.deltaTime;
		}

		/// <summary>
		/// Pitch defaults to 1 and cooldown to 0 when callers omit them.
		/// </summary>
		public void PlaySound(string soundName, float pitch = 1, float cooldown = 0)
		{
			if (!CanPlay || IsCooldown) return;
			_cooldown = cooldown;
			m_playSoundFactory.Create(soundsSource, m_audioDatabase.GetSoundByName(soundName), pitch).Execute();
		}

		public void PlayMusic(string musicName, float fadeTime)
		{
			m_changeMusicCommand?.Destroy();
			m_changeMusicCommand = m_changeMusicFactory.Create(musicSource, m_audioDatabase.GetSoundByName(musicName), fadeTime);
			m_changeMusicCommand.Execute();
		}

		private void OnSoundActiveChanged(bool active)
		{
			if (active) UnMuteSounds();
			else MuteSounds();
		}

		private void OnMusicActiveChanged(bool active)
		{
			if (active) UnMuteMusic();
			else MuteMusic();
		}

		public void MuteSounds()
		{
			soundsSource.mute = true;
		}

		public void MuteMusic()
		{
			musicSource.mute = true;
		}

		public void UnMuteSounds()
		{
			soundsSource.mute = false;
		}

		public void UnMuteMusic()
		{
			musicSource.mute = false;
		}
	}
}
