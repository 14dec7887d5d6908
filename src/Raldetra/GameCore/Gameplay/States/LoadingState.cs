/*
 * Loads the user's target level on entry. When the loader's callback arrives, it marks IsComplete
 * and sets the next trigger, so callers using ILoadingState can see whether loading has finished.
 */
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.Loader;
using Raldetra.GameCore.Extensions;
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

            // Reset on every entry, since the same behaviour instance is reused on later visits.
            IsComplete = false;
            StartLoading();
        }

        private void StartLoading()
        {
            LevelLoader.Load(User.GetTargetLevelId(GameConfig), OnLevelLoaded);
        }

        private void OnLevelLoaded(LevelResourceLoader resourceLoader)
        {
            IsComplete = true;
            OnStateComplete();
        }
    }
}
