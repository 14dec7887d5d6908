/*
 * Toggles the stored vibration setting from a button and shows an icon only while vibration is
 * enabled. The property setter writes the user data and then refreshes the icon. Each click also
 * plays a short squash of the icon. The user data is saved when the component is destroyed.
 */
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Content.Scripts.UI
{
	public class HapticButton : MonoBehaviour
	{
		public bool IsHapticEnabled
		{
			get
			{
				return this._user.Data.VibrationEnabled;
			}
			set
			{
				this._user.Data.VibrationEnabled = value;
				this.UpdateView();
			}
		}

		private void Awake()
		{
			this.UpdateView();
			this._hapticButton.onClick.AddListener(new UnityAction(this.OnHapticClick));
		}

		private void OnHapticClick()
		{
			bool isHapticEnabled = !this.IsHapticEnabled;
			this.IsHapticEnabled = isHapticEnabled;
			// The icon's X scale goes to 0 over 0.12 s, then back to 1 between 0.12 s and 0.24 s.
			Sequence seq = DOTween.Sequence();
			seq.Insert(0f, this.EnabledIcon.transform.DOScaleX(0f, 0.12f).SetEase(Ease.InOutQuad));
			seq.Insert(0.12f, this.EnabledIcon.transform.DOScaleX(1, 0.12f).SetEase(Ease.InOutQuad).SetDelay(0f));
		}

		private void UpdateView()
		{
			this.EnabledIcon.SetActive(this.IsHapticEnabled);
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
	}
}
