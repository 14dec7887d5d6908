using Raldetra.GameCore.Gameplay;
using Raldetra.ResultScreen.Configs;
using Raldetra.ResultScreen.DataModel;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using Zenject;

namespace Raldetra.ResultScreen
{
    public class ResultScreenSessionFiller
    {
        [Inject] protected User User { get; }
        [Inject] protected SignalBus Signals { get; }
        [Inject] protected ResultScreenData ResultScreenData { get; }
        [Inject] protected ResultScreenConfig ResultScreenConfig { get; }
        [Inject] protected LevelMultipliersConfig LevelMultipliersConfig { get; }

        [Inject]
        private void Init()
        {
        }
        protected virtual void OnSessionArgsFill(SessionArgs session) {}
    }
}
