/*
 * Fills the result stars by firing one ResultScreenStarFillInPlaySignal per active star, either
 * spaced out over time or all at once. The curved layout is rebuilt before any signal is sent.
 */
using System;
using Modules.Core.Modules.Scripts.Audio;
using Raldetra.Core.Ui.Scripts.Extensions;
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.Signals;
using Raldetra.ResultScreen.UI.Data;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class StarsWidget : UiAnimatedWidget<StarsWidgetData>
    {
        [SerializeField] private UICurveLayoutGroup m_uiCurveLayoutGroup;

        [SerializeField] private float m_animationStarsDelay;

        [SerializeField] private float m_animationStarDelay;

        [Inject] private IAudioManager AudioManager { get; }

        public override void ShowWidget(UIPanelData data = null, bool immediate = false)
        {
            base.ShowWidget(data, immediate);
            var widgetData = (StarsWidgetData) data;

            // The layout is rebuilt before any fill signal is fired.
            m_uiCurveLayoutGroup.Rebuild();

            if (widgetData.IsAnimate)
            {
                // The first star fires after the start delay and each following star one star
                // delay later, e.g. delays of 0.5 and 0.2 with three stars give 0.5, 0.7 and 0.9
                // seconds.
                float time = m_animationStarsDelay;
                for (int id = 0; id < widgetData.ActiveStarsCount; id++)
                {
                    // The sound plays here only for a star whose computed time is exactly zero;
                    // with nonzero delays no sound is played by this loop.
                    if (time == 0f)
                        AudioManager.PlaySound(RaldetraResultScreenSfx.Screen.Star);

                    // The loop index is copied so each timer callback captures its own star number
                    // and not the final value of id.
                    int starId = id;
                    Observable.Timer(TimeSpan.FromSeconds(time)).Subscribe(_ =>
                        SignalBus.Fire(new ResultScreenStarFillInPlaySignal(starId)));
                    
                    time += m_animationStarDelay;
                }
            }
            else
            {
                // Without animation every active star is filled immediately, in index order, with
                // no sound.
                for (int id = 0; id < widgetData.ActiveStarsCount; id++)
                    SignalBus.Fire(new ResultScreenStarFillInPlaySignal(id));
            }
        }
    }
}
