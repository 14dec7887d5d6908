/*
 * Shows an error message. It turns on the background, raises OnStart, sets the text and triggers
 * the show animation. It then forces a layout rebuild on every cached RectTransform so the new
 * text is sized at once. After yielding once it raises OnEnd.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace AssetsContent.Scripts.UI.Widgets
{
	public class ErrorWidget : MonoBehaviour
	{
		public event Action OnStart;

		public event Action OnEnd;

		private void Awake()
		{
			// Replaces any serialized array with every RectTransform under the background,
			// inactive ones included.
			this.updateRTs = this.errorBG.GetComponentsInChildren<RectTransform>(true);
		}

		public async void ShowError(string message)
		{
			this.errorBG.SetActive(true);
			if (this.OnStart != null)
			{
				this.OnStart();
			}
			this.errorText.text = message;
			this.animator.SetTrigger(ErrorWidget.PlayShow);
			foreach (RectTransform rt in this.updateRTs)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
			}
			await Task.Yield();
			if (this.OnEnd != null)
			{
				this.OnEnd();
			}
		}

		private static readonly int PlayShow = Animator.StringToHash("PlayShow");

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private TextMeshProUGUI errorText;

		[SerializeField]
		private GameObject errorBG;

		[SerializeField]
		private RectTransform[] updateRTs;
	}
}
