/*
 * Component tied to a required Button, holding a sound name and the injected audio manager, with
 * OnButtonClick as its click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Modules.Core.Modules.Scripts.Audio.Components
{
	/// <summary>
	/// RequireComponent makes Unity add a Button if none exists, and blocks removing it while this
	/// component remains.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class ButtonClickSound : MonoBehaviour
	{
		[SerializeField] private string soundName;

		[Inject] private IAudioManager m_audioManager;

		private Button m_button;

		private void Awake()
		{
			m_button = GetComponent<Button>();
			m_button.onClick.AddListener(OnButtonClick);
		}

		private void OnButtonClick()
		{
			m_audioManager.PlaySound(soundName);
		}

		private void OnDestroy()
		{
			m_button.onClick.RemoveListener(OnButtonClick);
		}
	}
}
