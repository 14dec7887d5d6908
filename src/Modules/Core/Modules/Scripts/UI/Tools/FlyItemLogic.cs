/*
 * Base ScriptableObject for fly-item animations: subclasses implement StartFlyItem from a
 * FlyItemData, using the serialized fly time and DOTween ease, and may override Stop.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Tools
{
	public abstract class FlyItemLogic : ScriptableObject
	{
		[Header("FLY SETTINGS")]
		[SerializeField]
		protected float m_flyTime;

		[SerializeField]
		protected Ease m_animType;

		/// <summary>
		/// Both callbacks are optional and null by default.
		/// </summary>
		public abstract void StartFlyItem(FlyItemData flyItemData, Action<double> onStepCompleted = null, Action onCompleted = null);

		public virtual void Stop()
		{
		}
	}
}
