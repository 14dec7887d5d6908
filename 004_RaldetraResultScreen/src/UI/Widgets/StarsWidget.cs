using Raldetra.Core.Audio;
using Raldetra.Core.Ui.Scripts.Extensions;
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.Providers;
using Raldetra.ResultScreen.Signals;
using Raldetra.ResultScreen.Signals.Data;
using Raldetra.ResultScreen.UI.Data;
using UnityEngine;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class StarsWidget : UiAnimatedWidget<StarsWidgetData>
    {
        [SerializeField] private UICurveLayoutGroup m_uiCurveLayoutGroup;

        [SerializeField] private float m_animationStarsDelay;

        [SerializeField] private float m_animationStarDelay;

        public override void ShowWidget(UIPanelData data = null, bool immediate = false)
        {
            base.ShowWidget(data, immediate);
            var widgetData = (StarsWidgetData) data;

            m_uiCurveLayoutGroup.Rebuild();

            if (widgetData.IsAnimationRequired)
            {
                float time = widgetData.Delay;
                foreach (var id in widgetData.StarIds)
                {
                    if (time == 0f)
                        AudioController.Sfx.Play(RaldetraResultScreenSfx.Screen.Star);

                    WaitForSecondsManager timerManager = PersistentTimerSignature.Create(time);
                    timerManager.OnTimerFin += (s) =>
                        SignalBus.Fire(new ResultScreenStarFillInPlaySignal(((PersistentTimer) s).Data.RequestId, id));
                    timerManager.Instantiate();
                    
                    time += m_animationStarDelay;
                }
            }
            else
            {
                foreach (var id in widgetData.StarIds)
                    SignalBus.Fire(new ResultScreenStarFillInPlaySignal(widgetData.RequestId, id));
            }
        }
    }
}
