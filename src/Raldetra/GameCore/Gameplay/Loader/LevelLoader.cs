/*
 * Caches one resource loader per level id and turns a loaded level asset into a single live level
 * instance under a root transform. Show first asks the cached or newly created loader to load, and
 * only in that loader's completion callback hides the previous instance and instantiates the new
 * one through the DI container. CurrentLevel, CurrentLevelId, IsLevelShowed and the reactive
 * property are set together when a level is shown and cleared together when it is hidden.
 * Unloading a loader drops it from the cache only once its own unload callback fires.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.Loader
{
    public class LevelLoader : MonoBehaviour
    {
        [Inject]
        protected DiContainer Container { get; }   
        
        [Inject]
        protected LevelResourceLoader.Factory LevelResourceLoaderFactory { get; }

        [SerializeField] private Transform m_levelRoot;
        [SerializeField] private LevelInfo m_levelObject;

        private LevelInfo m_instantiatedLevel;
        
        /// <summary>
        /// Mirrors m_instantiatedLevel for subscribers: it gets the new instance after Initialize
        /// and null on hide, so each show and hide produces a change.
        /// </summary>
        private ReactiveProperty<LevelInfo> m_currentLevelReactive = new ReactiveProperty<LevelInfo>();

        public string CurrentLevelId { get; private set; }
        
        public bool IsLevelShowed { get; private set; }

        public LevelInfo CurrentLevel => m_instantiatedLevel;
        public IReadOnlyReactiveProperty<LevelInfo> CurrentLevelReactive => m_currentLevelReactive;

        /// <summary>
        /// Keyed by level id; an entry lives from first request until that loader's unload
        /// completes.
        /// </summary>
        private Dictionary<string, LevelResourceLoader> Loaders { get; } = new Dictionary<string, LevelResourceLoader>();
        
        /// <summary>
        /// With autoCreate false an unknown id yields null rather than a new loader, which lets
        /// TryUnload probe the cache without creating one.
        /// </summary>
        public LevelResourceLoader GetLevelResourceLoader(string levelId, bool autoCreate = true)
        {
            if (!Loaders.ContainsKey(levelId) && !autoCreate) return null;

            if (Loaders.ContainsKey(levelId)) return Loaders[levelId];
            
            var loader = LevelResourceLoaderFactory.Create(levelId);
            
            Loaders.Add(levelId, loader);

            return loader;
        }

        /// <summary>
        /// If the shown level's loader was already unloaded, the default autoCreate makes this
        /// create and cache a fresh loader for that id.
        /// </summary>
        public LevelResourceLoader GetActiveLevelResourceLoader()
        {
            if (CurrentLevel == null) return null;

            var currentLevelId = CurrentLevelId;
            
            return CurrentLevel == null
                       ? null
                       : GetLevelResourceLoader(currentLevelId);
        }

        public bool IsLevel(string levelId)
        {
            // A null or empty current id never matches, so nothing counts as shown when no level
            // is present.
            return !string.IsNullOrEmpty(CurrentLevelId) && CurrentLevelId.Equals(levelId);
        }

        public void Load(string levelId, Action<LevelResourceLoader> callback = null)
        {
            GetLevelResourceLoader(levelId).Load(callback);
        }
        
        public void Show(string levelId, Action<LevelInfo> callback = null, bool reshow = false)
        {
            // The level is created only inside the load callback, so it appears whenever the
            // loader reports completion.
            Load(levelId, loader => ShowLevelOnLoaded(loader, callback, reshow));
        }
        
        private void ShowLevelOnLoaded(LevelResourceLoader levelResourceLoader, Action<LevelInfo> callback = null,
            bool reshow = false)
        {
            // The same id is already on screen, so the existing instance is handed back unless
            // reshow forces it to be destroyed and recreated.
            if (IsLevel(levelResourceLoader.Id) && !reshow)
            {
                callback?.Invoke(CurrentLevel);
                return;
            }

            // The old instance is hidden first, so the reactive property briefly holds null before
            // the new level and only one level sits under m_levelRoot.
            TryHideCurrentLevel();
            InternalShowLevel(levelResourceLoader, callback);
        }

        private void InternalShowLevel(LevelResourceLoader levelResourceLoader, Action<LevelInfo> callback = null)
        {
            // Id and IsLevelShowed are already set when Initialize runs, and subscribers are
            // notified only after it.
            m_instantiatedLevel = CreateLevel(levelResourceLoader.Asset as GameObject);
            CurrentLevelId = levelResourceLoader.Id;
            IsLevelShowed = true;
            m_instantiatedLevel.Initialize();
            m_currentLevelReactive.Value = m_instantiatedLevel;
            callback?.Invoke(m_instantiatedLevel);
        }

        public void TryUnload(string levelId, Action<LevelResourceLoader> callback = null)
        {
            var loader = GetLevelResourceLoader(levelId, false);

            if (loader != null) Unload(loader, callback);
        }

        private void Unload(LevelResourceLoader currentResourceLoader, Action<LevelResourceLoader> callback = null)
        {
            // Until this completion callback runs, GetLevelResourceLoader still returns this
            // loader from the cache.
            currentResourceLoader.Unload(loader => OnUnloadedResource(loader, callback));
        }

        private void OnUnloadedResource(LevelResourceLoader loader, Action<LevelResourceLoader> callback)
        {
            Loaders.Remove(loader.Id);
            callback?.Invoke(loader);
        }

        public bool TryHideCurrentLevel()
        {
            if (CurrentLevel == null) return false;

            // DeInitialize runs while the object still exists, before Destroy, and the state is
            // then reset to match an empty loader.
            m_instantiatedLevel.DeInitialize();
            Destroy(m_instantiatedLevel.gameObject);
            m_instantiatedLevel = null;
            CurrentLevelId = null;
            IsLevelShowed = false;
            m_currentLevelReactive.Value = null;

            return true;
        }

        /// <summary>
        /// Instantiating through the container injects dependencies into the prefab's components
        /// and parents it under m_levelRoot.
        /// </summary>
        protected virtual LevelInfo CreateLevel(GameObject prefab)
        {
            return Container.InstantiatePrefabForComponent<LevelInfo>(prefab, m_levelRoot);
        }
    }
}
