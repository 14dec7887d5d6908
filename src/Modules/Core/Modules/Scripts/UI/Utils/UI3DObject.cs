/*
 * MonoBehaviour that places a 3D model in the interface: Setup takes a prefab and instantiates a
 * new object by default, SetupInstance takes an existing object with its item view, and ClearModel
 * clears the model.
 */
using UnityEngine;
using Modules.Core.Modules.Scripts.Model.Item;

namespace Modules.Core.Modules.Scripts.UI.Utils
{
	public class UI3DObject : MonoBehaviour
	{
		/// <summary>
		/// Serialized, so each instance sets it in the Inspector, as it does m_EulerAngles.
		/// </summary>
		[SerializeField]
		protected Bounds m_BorderBounds;

		private Bounds m_NewObjectBounds;

		private Transform m_TargetTransform;

		private Transform m_CachedTransform;

		[SerializeField]
		protected Vector3 m_EulerAngles;

		private Vector3 m_LastEulerAngles;

		private void Awake()
		{
		}

		public void ClearModel()
		{
		}

		public Transform Setup(GameObject prefab, bool instantiateNewGameObject = true)
		{
			return null;
		}

		public Transform SetupInstance(GameObject targetGameObject, IItemView itemView)
		{
			return null;
		}
	}
}
