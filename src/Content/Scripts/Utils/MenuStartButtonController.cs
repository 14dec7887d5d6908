/*
 * Disables an Image once m_shopDelay seconds (2 by default) have passed since Awake, using a
 * coroutine on this component.
 */
using System.Collections;
using Content.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Content.Scripts.Utils
{
	public class MenuStartButtonController : MonoBehaviour
	{
		private void Awake()
		{
			base.StartCoroutine(this.ActivateDelayed());
		}

		/// <summary>
		/// The wait runs in scaled time and stops if this object is deactivated before it ends.
		/// </summary>
		private IEnumerator ActivateDelayed()
		{
			yield return new WaitForSeconds(this.m_shopDelay);
			this.m_image.enabled = false;
			yield break;
		}

		[SerializeField]
		private Image m_image;

		[SerializeField]
		private float m_shopDelay = 2f;

		[Inject]
		private LevelController m_levelController;
	}
}
