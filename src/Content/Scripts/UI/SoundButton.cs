/*
 * Toggles the stored sound setting from a button, shows an icon only while sound is on, and saves
 * the user data when destroyed. A click flips the flag, plays a short icon squash, and sets both
 * sound and music on the audio manager to the new value. A VolumeChangeSignal instead sets only
 * the stored flag and the icon.
 */
using System;
using Content.Scripts.Signals;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Content.Scripts.UI
{
	public class SoundButton : MonoBehaviour
	{
		public bool IsSoundEnabled
		{
			get
			{
				return this._user.Data.SoundEnabled;
			}
			set
			{
				this._user.Data.SoundEnabled = value;
				this.UpdateView();
			}
		}

		private void Awake()
		{
			this.UpdateView();
			this._hapticButton.onClick.AddListener(new UnityAction(this.OnSoundClick));
			// The signal's volume value is taken as the on/off state; this path skips the audio
			// manager and the icon tween.
			this.m_signalBus.Subscribe<VolumeChangeSignal>((VolumeChangeSignal signal) => this.SetSoundState(signal.volume));
		}

		private void OnSoundClick()
		{
			bool isSoundEnabled = !this.IsSoundEnabled;
			this.IsSoundEnabled = isSoundEnabled;
			Sequence seq = DOTween.Sequence();
			seq.Insert(0f, this.EnabledIcon.transform.DOScaleX(0f, 0.12f).SetEase(Ease.InOutQuad));
			seq.Insert(0.12f, this.EnabledIcon.transform.DOScaleX(1, 0.12f).SetEase(Ease.InOutQuad).SetDelay(0f));
			// Sound and music get the same value here, so turning sound off also silences music.
			this.m_audioManager.IsSoundActive = isSoundEnabled;
			this.m_audioManager.IsMusicActive = isSoundEnabled;
		}

		private void SetSoundState(bool state)
		{
			this.IsSoundEnabled = state;
		}

		private void UpdateView()
		{
			this.EnabledIcon.SetActive(this.IsSoundEnabled);
		}

		private void OnDestroy()
		{
			this._user.Save();
		}

		[SerializeField]
		private GameObject EnabledIcon;

		[SerializeField]
		private Button _hapticButton;

		[Inject]
		private User _user;

		[Inject]
		private IAudioManager m_audioManager;

		[Inject]
		private SignalBus m_signalBus;
	}
}
