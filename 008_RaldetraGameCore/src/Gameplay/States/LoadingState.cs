using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.Loader;
using Game;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States
{
    public class LoadingState : BaseGameState, ILoadingState
    {
        [Inject] private IAnalytics Analytics { get; }
        [Inject] private IAds Ads { get; }
        
        public bool IsComplete { get; private set; }

        protected override void OnEnter()
        {
            base.OnEnter();

            StartLoading();
        }

        protected override void OnExit()
        {
            IsComplete = false;
            base.OnExit();
        }

        private void StartLoading()
        {
            var level = GameState.CurrentLevel;
            var requestIndex = LevelState.CurrentLevelQueue;
            LevelLoader.LoadLevel(OnLeveLoaded, level, requestIndex);
        }

        private void OnLeveLoaded(LevelResourceLoader resourceLoader)
        {
            IsComplete = true;
        }
    }
}
