/*
 * The result screen module: shown with the session args that the level's end built, which it hands
 * to the session fillers before its UI shows them.
 */
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Signals;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;

namespace Raldetra.ResultScreen
{
    public class ResultScreenModule : ModuleWithArgs<SessionArgs>
    {
        [Inject] private SignalBus Signals { get; }

        protected override void OnShow()
        {
            base.OnShow();
            Signals.Fire(new SessionArgsFillSignal(Args));
        }
    }
}
