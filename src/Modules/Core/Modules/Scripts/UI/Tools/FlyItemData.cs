/*
 * Immutable bundle for one fly-item animation: the item count, start and target positions, and the
 * TransformPool to use.
 */
using Raldetra.Meta.Core.Pool;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Tools
{
	public struct FlyItemData
	{
		/// <summary>
		/// A double, the same type FlyItemLogic's step callback reports.
		/// </summary>
		private double m_itemsCount;

		private Vector3 m_targetPosition;

		private Vector3 m_startPosition;

		private TransformPool m_pool;

		public double ItemsCount => m_itemsCount;

		public Vector3 TargetPosition => m_targetPosition;

		public Vector3 StartPosition => m_startPosition;

		public TransformPool Pool => m_pool;

		/// <summary>
		/// Fields are set only here and exposed read-only; default(FlyItemData) gives count 0, zero
		/// vectors and a null pool.
		/// </summary>
		public FlyItemData(double itemsCount, Vector3 targetPosition, Vector3 startPosition, TransformPool pool)
		{
			m_itemsCount = itemsCount;
			m_targetPosition = targetPosition;
			m_startPosition = startPosition;
			m_pool = pool;
		}
	}
}
