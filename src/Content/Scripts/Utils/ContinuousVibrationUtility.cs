/*
 * Plays one haptic type over and over, every 0.1 seconds, on a coroutine that runs on the owner
 * behaviour; Play restarts the loop and Stop ends it.
 */
using System.Collections;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace Content.Scripts.Utils
{
	/// <summary>
	/// Repeats a haptic of the given type on the owner's coroutine from Play until Stop.
	/// </summary>
	public class ContinuousVibrationUtility
	{
		private const float Period = 0.1f;

		private readonly HapticTypes m_hapticType;
		private readonly MonoBehaviour m_owner;
		private Coroutine m_routine;

		public ContinuousVibrationUtility(HapticTypes hapticType, MonoBehaviour owner)
		{
			m_hapticType = hapticType;
			m_owner = owner;
		}

		public void Play()
		{
			// Stopping first keeps repeated Play calls from running two loops at once.
			Stop();
			m_routine = m_owner.StartCoroutine(Vibrate());
		}

		public void Stop()
		{
			// The owner check lets Stop run after the owner is destroyed, and the handle is
			// cleared either way.
			if (m_routine != null && m_owner != null)
				m_owner.StopCoroutine(m_routine);
			m_routine = null;
		}

		private IEnumerator Vibrate()
		{
			// The loop only ends through Stop or when Unity stops the owner's coroutines.
			while (true)
			{
				MMVibrationManager.Haptic(m_hapticType, false, false, m_owner);
				yield return new WaitForSeconds(Period);
			}
		}
	}
}
