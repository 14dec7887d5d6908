/*
 * Addressables asset reference typed to a component, with instantiate and load calls whose handles
 * yield that component instead of a GameObject, asset validation by object or by path, and
 * instance release. A private step converts a GameObject handle into a TComponent handle, linking
 * GameObject-based operations to typed results.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Modules.Core.Modules.Scripts.Utils.Addressables
{
	/// <summary>
	/// The constraint limits TComponent to Component types, so only assets carrying such a
	/// component are meant to be referenced.
	/// </summary>
	public class ComponentReference<TComponent> : AssetReference where TComponent : Component
	{
		public AsyncOperationHandle<TComponent> InstantiateAsync(Vector3 position, Quaternion rotation, Transform parent = null)
		{
			return default(AsyncOperationHandle<TComponent>);
		}

		public AsyncOperationHandle<TComponent> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false)
		{
			return default(AsyncOperationHandle<TComponent>);
		}

		public AsyncOperationHandle<TComponent> LoadAssetAsync()
		{
			return default(AsyncOperationHandle<TComponent>);
		}

		private AsyncOperationHandle<TComponent> GameObjectReady(AsyncOperationHandle<GameObject> arg)
		{
			return default(AsyncOperationHandle<TComponent>);
		}

		/// <summary>
		/// Overrides AssetReference validation, which the Addressables editor uses to decide
		/// whether an asset may be assigned to this reference.
		/// </summary>
		public override bool ValidateAsset(UnityEngine.Object obj)
		{
			bool num = default(bool);
			return num;
		}

		public override bool ValidateAsset(string path)
		{
			bool num = default(bool);
			return num;
		}

		/// <summary>
		/// Takes the typed handle that InstantiateAsync returns.
		/// </summary>
		public void ReleaseInstance(AsyncOperationHandle<TComponent> op)
		{
		}
	}
}
