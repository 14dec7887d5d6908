/*
 * Attempts to load an addressable reference through the shared loader instance; if the loader
 * returns false, the optional callback is invoked right away with a default handle instead.
 */
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Raldetra.Core.Modules.Extensions
{
    using System;

    public static class AssetRefLoadExtension
    {
        public static void TryLoadOrCallback<TObject>(this AssetReference assetReference,
            Action<AsyncOperationHandle<TObject>> callback = null)
        {
            if (!AssetReferenceLoaderRd.Instance.TryLoadPrefab(assetReference, callback))
            {
                callback?.Invoke(default);
            }
        }
    }
}
