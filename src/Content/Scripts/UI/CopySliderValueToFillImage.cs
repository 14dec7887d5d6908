/*
 * Each frame, sets an Image's fillAmount from how far the slider is below its maximum (maxValue -
 * value), passed to Remap with source range 0..maxValue and target range 0..1; nothing happens
 * while either reference is missing.
 */
using Content.Scripts.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Content.Scripts.UI
{
	public class CopySliderValueToFillImage : MonoBehaviour
	{
		private void Update()
		{
			if (this.m_slider != null && this.m_fillImage != null)
			{
				this.m_fillImage.fillAmount = (this.m_slider.maxValue - this.m_slider.value).Remap(0f, this.m_slider.maxValue, 0f, 1f);
			}
		}

		[SerializeField]
		private Slider m_slider;

		[SerializeField]
		private Image m_fillImage;
	}
}
