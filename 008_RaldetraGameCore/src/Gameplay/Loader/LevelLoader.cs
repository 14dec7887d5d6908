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
        
        private ReactiveProperty<LevelInfo> m_currentLevelReactive;

        public string CurrentLevelId { get; private set; }
        
        public bool IsLevelShowed { get; private set; }

        public LevelInfo CurrentLevel => m_instantiatedLevel;
        public IReadOnlyReactiveProperty<LevelInfo> CurrentLevelReactive => m_currentLevelReactive;

        private Dictionary<string, LevelResourceLoader> Loaders { get; } = new Dictionary<string, LevelResourceLoader>();
        
        public LevelResourceLoader GetLevelResourceLoader(string levelId, bool autoCreate = true)
        {
            if (!Loaders.ContainsKey(levelId) && !autoCreate) return null;

            if (Loaders.ContainsKey(levelId)) return Loaders[levelId];
            
            var loader = LevelResourceLoaderFactory.Create(levelId);
            
            Loaders.Add(levelId, loader);

            return loader;
        }

        public LevelResourceLoader GetActiveLevelResourceLoader()
        {
            if (CurrentLevel == null) return null;

            var currentLevelId = CurrentLevel.LevelId;
            
            return CurrentLevel == null || CurrentLevel.LevelData == null
                       ? null
                       : GetLevelResourceLoader(currentLevelId);
        }

        public bool IsLevel(string levelId)
        {
            return !string.IsNullOrEmpty(CurrentLevelId) && CurrentLevelId.Equals(levelId);
        }

        public void Load(string levelId, Action<LevelResourceLoader> callback = null)
        {
        }
        
        public void Show(string levelId, Action<LevelInfo> callback = null, bool reshow = false)
        {
        }
        
        private void ShowLevelOnLoaded(LevelResourceLoader levelResourceLoader, Action<LevelInfo> callback = null,
            bool reshow = false)
        {
        }

        private void InternalShowLevel(LevelResourceLoader levelResourceLoader, Action<LevelInfo> callback = null)
        {
        }

        public void TryUnload(string levelId, Action<LevelResourceLoader> callback = null)
        {
        }

        private void Unload(LevelResourceLoader currentResourceLoader, Action<LevelResourceLoader> callback = null)
        {
        }

        private void OnUnloadedResource(LevelResourceLoader loader, Action<LevelResourceLoader> callback)
        {
        }

        public bool TryHideCurrentLevel()
        {
            return CurrentLevel != null;
        }

        protected virtual LevelInfo CreateLevel(GameObject prefab)
        {
            return null;
        }
    }
}
