/*
 * Preloads the addressable assets the app keeps ready (the keys it is given) and calls back when
 * all have loaded.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine.AddressableAssets;

namespace Raldetra.Modules.Core.Addressables.Assets
{
    public class AssetsProvider
    {
        private readonly List<string> m_preloadKeys = new List<string>();

        public void Preload(Action onLoaded)
        {
            int left = m_preloadKeys.Count;
            if (left == 0)
            {
                Observable.Timer(TimeSpan.Zero).Subscribe(_ => onLoaded());
                return;
            }
            foreach (var key in m_preloadKeys)
            {
                UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<UnityEngine.Object>(key).Completed += _ =>
                {
                    if (--left == 0)
                        onLoaded();
                };
            }
        }
    }
}
