/*
 * Fills the session's widget data when a SessionArgsFillSignal arrives, subscribing as soon as
 * injection finishes. Each widget data object is fetched or created on the session and then given
 * values from the user's current level, the result screen data and the configs.
 */
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Signals;
using Raldetra.ResultScreen.Configs;
using Raldetra.ResultScreen.UI.Data;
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
            Signals.Subscribe<SessionArgsFillSignal>(signal => OnSessionArgsFill(signal.Session));
        }
        protected virtual void OnSessionArgsFill(SessionArgs session)
        {
            session.GetOrCreateWidgetArgs<ResultTitleWidgetData>().IsWin = session.IsWin;
            // The level shown is the current level number plus one on a defeat and unchanged on a
            // win, so current level 4 shows 5 after a loss and 4 after a win.
            session.GetOrCreateWidgetArgs<ResultLevelWidgetData>().LevelNumber = User.Data.CurrentLevelNumber + (session.IsWin ? 0 : 1);
            var money = session.GetOrCreateWidgetArgs<MoneyProfitData>();
            money.IsWin = session.IsWin;
            money.SoftMoneyProfit = ResultScreenData.Gold;
            // The random source is seeded with the gold amount cast to int, so equal gold values
            // produce equal random sequences.
            money.Multiplier = LevelMultipliersConfig.GetMultiplier(User.Data.CurrentLevelNumber, new System.Random((int)ResultScreenData.Gold));
            session.GetOrCreateWidgetArgs<TimerWidgetData>().Seconds = ResultScreenConfig.RetryTimerSeconds;
            session.GetOrCreateWidgetArgs<LosePanelData>();
        }
    }
}
