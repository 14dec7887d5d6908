/*
 * Loads and releases one addressable level asset, looked up by id in the game config, behind a
 * small state machine. Load and SubscribeLoaded queue callbacks that are flushed once the asset
 * arrives, so repeated Load calls during loading share one request. Unload waits for a running
 * load to finish before releasing, and IsLoaded mirrors the state for observers.
 */
namespace Raldetra.GameCore.Gameplay.Loader
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Raldetra.GameCore.Model;
    using UniRx;
    using UnityEngine.AddressableAssets;
    using Zenject;
    using Object = UnityEngine.Object;

    public class LevelResourceLoader
    {
        /// <summary>
        /// Pending callbacks; each flush consumes and clears them.
        /// </summary>
        private List<Action<LevelResourceLoader>> m_loadCallbacks = new List<Action<LevelResourceLoader>>();
        private AssetReference m_targetLoadingAsset;

        private enum State
        {
            None,
            Loading,
            Loaded,
            Unloading
        }

        public string Id { get; }
        public Object Asset { get; private set; }
        public IReadOnlyReactiveProperty<bool> IsLoaded { get; private set; }
        private ReactiveProperty<State> CurState { get; set; }

        [Inject]
        protected GameCoreConfig GameConfig { get; }

        public LevelResourceLoader(string id)
        {
            Id = id;
            CurState = new ReactiveProperty<State>(State.None);
            // Derived from CurState, so it turns true only in Loaded and returns to false on
            // Unloading.
            IsLoaded = CurState.Select(s => s == State.Loaded).ToReadOnlyReactiveProperty();
        }

        public virtual async void Load([Optional] Action<LevelResourceLoader> callback)
        {
            // Queued before the state check so that a caller arriving during Loading is served by
            // the flush that ends the running load. A null callback is queued too and skipped at
            // flush.
            m_loadCallbacks.Add(callback);

            switch(CurState.Value)
            {
                case State.Loading:
                {
                    return;
                }
                case State.Loaded:
                {
                    Call(m_loadCallbacks);
                    return;
                }
            }

            // Set before awaiting so that re-entrant Load or Unload calls see the load in progress
            // instead of starting another.
            CurState.Value = State.Loading;
            m_targetLoadingAsset = GameConfig.LevelsConfigAddressable.GetLevel(Id);
            Asset = await m_targetLoadingAsset.LoadAssetAsync<Object>().Task;
            CurState.Value = State.Loaded;
            Call(m_loadCallbacks);
        }

        public virtual void Unload([Optional] Action<LevelResourceLoader> callback)
        {
            switch(CurState.Value)
            {
                case State.Loading:
                {
                    // Defers the unload until loading ends by queueing a load callback that
                    // re-enters Unload, which then finds Loaded; the caller's callback runs from
                    // that second call.
                    Load(l => Unload(callback));
                    return;
                }
                case State.Loaded:
                {
                    CurState.Value = State.Unloading;
                    m_targetLoadingAsset.ReleaseAsset();
                    m_targetLoadingAsset = null;
                    Asset = null;
                    CurState.Value = State.None;
                    break;
                }
            }

            // Reached in None, in Unloading and after a release, so the callback runs at once in
            // those cases.
            callback?.Invoke(this);
        }

        public void SubscribeLoaded(Action<LevelResourceLoader> callback)
        {
            if(IsLoaded.Value)
            {
                callback?.Invoke(this);
                return;
            }

            // Unlike Load, this does not start loading; the callback waits for a later Load to
            // finish.
            m_loadCallbacks.Add(callback);
        }

        private void Call(List<Action<LevelResourceLoader>> callbacks)
        {
            // Copying and clearing before invoking lets callbacks queue new ones, such as a nested
            // Load, without altering the list being iterated.
            var calls = callbacks.ToList();
            callbacks.Clear();
            calls.ForEach(c => c?.Invoke(this));
        }

        public class Factory : PlaceholderFactory<string, LevelResourceLoader>
        {
        }
    }
}
