using System;
using System.Collections;
using System.Collections.Generic;
using Content.Configs;
using Content.Scripts.Current;
using Content.Scripts.Signals;
using Spine;
using Spine.Unity;
using UnityEngine;
using Zenject;

namespace Content.Scripts.UI
{
	public class HealthBar : MonoBehaviour
	{
		private HealthBar.HealthBarAnimationData CurrentData
		{
			get
			{
				if (this.m_startHealth != 2)
				{
					return this.m_threeLivesData;
				}
				return this.m_twoLivesData;
			}
		}

		private void ChangeHealth(int count)
		{
			this.m_startHealth -= count;
			this.m_signalBus.Fire<ChangePlayerHealthValue>(new ChangePlayerHealthValue
			{
				health = (float)this.m_startHealth
			});
			Component component;
			if (this.m_startHealth != 1)
			{
				if (this.m_startHealth != 0)
				{
					int startHealth = this.m_startHealth;
					component = ((startHealth != 2) ? this.m_twoLivesData.m_skeletonGraphic : this.CurrentData.m_skeletonGraphic);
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
			if (this.m_startHealth != 1)
			{
				if (this.m_startHealth != 0)
				{
					int startHealth2 = this.m_startHealth;
					if (startHealth2 != 2)
					{
						if (startHealth2 == 3)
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
					this.PlayAnimation(skeletonGraphic, this.CurrentData.m_removeHealthAnimations[this.m_healthConfig.GetLastRemoveHealthAnimationId()]);
				}
			}
			else
			{
				this.PlayAnimation(skeletonGraphic, this.CurrentData.m_removeHealthAnimations[0]);
			}
		}

		private void OnChangePlayerHealthValueChange(ChangePlayerHealthValue obj)
		{
			this.ChangeHealth((int)obj.damage);
			this.m_healthConfig.SetHealth((int)obj.health);
		}

		private void PlayAnimation(SkeletonGraphic skeletonGraphic, string name)
		{
			Debug.LogException(new Exception(name));
			skeletonGraphic.skeleton.SetToSetupPose();
			skeletonGraphic.AnimationState.ClearTracks();
			bool loop = false;
			skeletonGraphic.AnimationState.SetAnimation(0, name, loop);
			skeletonGraphic.AnimationState.TimeScale = this.m_animationsTimeScale;
		}

		private void OnPlayerDetectedStateChange(PlayerDetectedState obj)
		{
			if (obj.detected)
			{
				base.StopAllCoroutines();
				this.ShowHealth();
				return;
			}
			base.StartCoroutine(this.HideHealthCoroutine());
		}

		private void ShowHealth()
		{
			TweenAlpha.Begin<CanvasGroup>(this.m_twoLivesData.canvasGroup.gameObject, 0.3f, 1f);
			TweenAlpha.Begin<CanvasGroup>(this.m_threeLivesData.canvasGroup.gameObject, 0.3f, 1f);
		}

		private IEnumerator HideHealthCoroutine()
		{
			yield return new WaitForSeconds(this.m_hideBarDelay);
			this.HideHealth();
			yield break;
		}

		private void HideHealth()
		{
			TweenAlpha.Begin<CanvasGroup>(this.m_twoLivesData.canvasGroup.gameObject, 0.3f, 0f);
			TweenAlpha.Begin<CanvasGroup>(this.m_threeLivesData.canvasGroup.gameObject, 0.3f, 0f);
		}

		private void OnDestroy()
		{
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

		private int m_startHealth = 3;

		[Serializable]
		private class HealthBarAnimationData
		{
			public CanvasGroup canvasGroup;

			public SkeletonGraphic m_skeletonGraphic;

			public List<string> m_removeHealthAnimations;
		}
	}
}
