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
		public ComponentReference(string guid) : base(guid)
		{
		}

		public AsyncOperationHandle<TComponent> InstantiateAsync(Vector3 position, Quaternion rotation, Transform parent = null)
		{
			return UnityEngine.AddressableAssets.Addressables.ResourceManager.CreateChainOperation(base.InstantiateAsync(position, rotation, parent), GameObjectReady);
		}

		public AsyncOperationHandle<TComponent> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false)
		{
			return UnityEngine.AddressableAssets.Addressables.ResourceManager.CreateChainOperation(base.InstantiateAsync(parent, instantiateInWorldSpace), GameObjectReady);
		}

		public AsyncOperationHandle<TComponent> LoadAssetAsync()
		{
			return UnityEngine.AddressableAssets.Addressables.ResourceManager.CreateChainOperation(LoadAssetAsync<GameObject>(), GameObjectReady);
		}

		private AsyncOperationHandle<TComponent> GameObjectReady(AsyncOperationHandle<GameObject> arg)
		{
			return UnityEngine.AddressableAssets.Addressables.ResourceManager.CreateCompletedOperation(arg.Result != null ? arg.Result.GetComponent<TComponent>() : null, string.Empty);
		}

		/// <summary>
		/// Overrides AssetReference validation, which the Addressables editor uses to decide
		/// whether an asset may be assigned to this reference.
		/// </summary>
		public override bool ValidateAsset(UnityEngine.Object obj)
		{
			return obj is GameObject go && go.GetComponent<TComponent>() != null;
		}

		public override bool ValidateAsset(string path)
		{
			return ValidateAsset(UnityEngine.AssetDatabase.Load(path, typeof(GameObject)));
		}

		/// <summary>
		/// Takes the typed handle that InstantiateAsync returns.
		/// </summary>
		public void ReleaseInstance(AsyncOperationHandle<TComponent> op)
		{
			ReleaseInstance(op.Result.gameObject);
		}
	}
}
