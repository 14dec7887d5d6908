/*
 * A pool of copies of one prefab under the canvas holder: Spawn takes a despawned copy (or makes a
 * new one) and activates it, Despawn deactivates a copy and keeps it for the next Spawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.Meta.Core.Pool
{
	[Serializable]
	public class TransformPool
	{
		[SerializeField] private Transform m_prefab;
		[SerializeField] private Transform m_canvasHolder;

		private readonly Stack<Transform> m_despawned = new Stack<Transform>();

		public Transform CanvasHolder => m_canvasHolder;

		public T Spawn<T>(bool active) where T : Component
		{
			var item = m_despawned.Count > 0 ? m_despawned.Pop() : UnityEngine.Object.Instantiate(m_prefab, m_canvasHolder);
			item.gameObject.SetActive(active);
			return item.GetComponent<T>();
		}

		public void Despawn(Transform item)
		{
			item.gameObject.SetActive(false);
			m_despawned.Push(item);
		}
	}
}
