/*
 * Loads addressable references for their users: TryLoadPrefab refuses a reference without a valid key,
 * else loads it (a reference already loaded gives its own handle) and hands the handle on when done.
 */
using System;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Raldetra.Core.Modules.Extensions
{
    public class AssetReferenceLoaderRd
    {
        public static AssetReferenceLoaderRd Instance { get; } = new AssetReferenceLoaderRd();

        public bool TryLoadPrefab<T>(AssetReference assetReference, Action<AsyncOperationHandle<T>> callback)
        {
            if (!assetReference.RuntimeKeyIsValid())
                return false;
            var handle = assetReference.IsValid() ? assetReference.OperationHandle.Convert<T>() : assetReference.LoadAssetAsync<T>();
            handle.Completed += callback;
            return true;
        }
    }
}
