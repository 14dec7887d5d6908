/*
 * Shows player health as a Spine skeleton animation and fades the bar in and out with player
 * detection. Start copies the configured starting health and subscribes to the health-change and
 * detection signals on the shared SignalBus. Only negative changes reach ChangeHealth, which
 * lowers the local count and plays the matching removal animation. Detection cancels any pending
 * hide and fades both bar variants in, while losing detection fades them out after m_hideBarDelay.
 * OnDestroy removes both subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Content.Configs;
using Content.Scripts.Signals;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using Zenject;

namespace Content.Scripts.UI
{
	public class HealthBar : MonoBehaviour
	{
		/// <summary>
		/// Uses the two-life variant only when the config starts with exactly 2 health; any other
		/// start count uses the three-life variant.
		/// </summary>
		private HealthBar.HealthBarAnimationData CurrentData
		{
			get
			{
				if (this.m_healthConfig.StartHealthCount != 2)
				{
					return this.m_threeLivesData;
				}
				return this.m_twoLivesData;
			}
		}

		private void Start()
		{
			this.m_currentHealth = this.m_healthConfig.StartHealthCount;
			this.m_signalBus.Subscribe<ChangePlayerHealthValue>(new Action<ChangePlayerHealthValue>(this.OnChangePlayerHealthValueChange));
			this.m_signalBus.Subscribe<PlayerDetectedState>(new Action<PlayerDetectedState>(this.OnPlayerDetectedStateChange));
		}

		private void ChangeHealth(int count)
		{
			this.m_currentHealth -= count;
			// Graphic choice after subtracting: a health of 0, 1 or 2 uses CurrentData's graphic,
			// and any other value uses the two-life graphic. Example: starting at 3 and losing 1
			// leaves 2, so CurrentData's graphic plays removal index 1.
			Component component;
			if (this.m_currentHealth != 1)
			{
				if (this.m_currentHealth != 0)
				{
					component = ((this.m_currentHealth != 2) ? this.m_twoLivesData.m_skeletonGraphic : this.CurrentData.m_skeletonGraphic);
				}
				else
				{
					component = this.CurrentData.m_skeletonGraphic;
				}
			}
			else
			{
				component = this.CurrentData.m_skeletonGraphic;
			}
			SkeletonGraphic skeletonGraphic = component as SkeletonGraphic;
			// Animation by remaining health: 1 plays index 0, 2 plays index 1, 3 plays index 2 and
			// 0 plays the last entry; negative or larger values play nothing. The list must hold
			// an entry at each index these values reach.
			if (this.m_currentHealth != 1)
			{
				if (this.m_currentHealth != 0)
				{
					if (this.m_currentHealth != 2)
					{
						if (this.m_currentHealth == 3)
						{
							this.PlayAnimation(skeletonGraphic, this.CurrentData.m_removeHealthAnimations[2]);
						}
					}
					else
					{
						this.PlayAnimation(skeletonGraphic, this.CurrentData.m_removeHealthAnimations[1]);
					}
				}
				else
				{
					this.PlayAnimation(skeletonGraphic, this.CurrentData.m_removeHealthAnimations[this.CurrentData.m_removeHealthAnimations.Count - 1]);
				}
			}
			else
			{
				this.PlayAnimation(skeletonGraphic, this.CurrentData.m_removeHealthAnimations[0]);
			}
		}

		private void OnChangePlayerHealthValueChange(ChangePlayerHealthValue obj)
		{
			if (obj.ChangeValue < 0)
				this.ChangeHealth(-obj.ChangeValue);
		}

		/// <summary>
		/// Resetting to the setup pose and clearing every track before setting a non-looping clip
		/// on track 0 keeps a previous removal clip from overlaying the new one; the time scale is
		/// reapplied on each call.
		/// </summary>
		private void PlayAnimation(SkeletonGraphic skeletonGraphic, string name)
		{
			Debug.LogException(new Exception(name));
			skeletonGraphic.skeleton.SetToSetupPose();
			skeletonGraphic.AnimationState.ClearTracks();
			skeletonGraphic.AnimationState.SetAnimation(0, name, false);
			skeletonGraphic.AnimationState.TimeScale = this.m_animationsTimeScale;
		}

		/// <summary>
		/// Stopping all coroutines first cancels a pending hide, so a bar that was about to fade
		/// out stays visible once detection returns.
		/// </summary>
		private void OnPlayerDetectedStateChange(PlayerDetectedState obj)
		{
			if (obj.IsDetected)
			{
				base.StopAllCoroutines();
				this.ShowHealth();
				return;
			}
			base.StartCoroutine(this.HideHealthCoroutine());
		}

		private void ShowHealth()
		{
			this.m_twoLivesData.canvasGroup.DOFade(1f, 0.3f);
			this.m_threeLivesData.canvasGroup.DOFade(1f, 0.3f);
		}

		private IEnumerator HideHealthCoroutine()
		{
			yield return new WaitForSeconds(this.m_hideBarDelay);
			this.HideHealth();
			yield break;
		}

		private void HideHealth()
		{
			this.m_twoLivesData.canvasGroup.DOFade(0f, 0.3f);
			this.m_threeLivesData.canvasGroup.DOFade(0f, 0.3f);
		}

		private void OnDestroy()
		{
			// New delegates for the same methods compare equal to the ones subscribed in Start,
			// which lets the bus match them.
			this.m_signalBus.Unsubscribe<ChangePlayerHealthValue>(new Action<ChangePlayerHealthValue>(this.OnChangePlayerHealthValueChange));
			this.m_signalBus.TryUnsubscribe<PlayerDetectedState>(new Action<PlayerDetectedState>(this.OnPlayerDetectedStateChange));
		}

		[SerializeField]
		private HealthBar.HealthBarAnimationData m_twoLivesData;

		[SerializeField]
		private HealthBar.HealthBarAnimationData m_threeLivesData;

		[SerializeField]
		private float m_animationsTimeScale;

		[SerializeField]
		private float m_hideBarDelay;

		[Inject]
		private SignalBus m_signalBus;

		[Inject]
		private PlayerHealthConfig m_healthConfig;

		/// <summary>
		/// Replaced in Start by the configured start count, so 3 only holds before Start runs.
		/// </summary>
		private int m_currentHealth = 3;

		[Serializable]
		private class HealthBarAnimationData
		{
			public CanvasGroup canvasGroup;

			public SkeletonGraphic m_skeletonGraphic;

			public List<string> m_removeHealthAnimations;
		}
	}
}
