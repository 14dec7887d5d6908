/*
 * The coins panel's signals: the two awaits that fly coins into it, the per-coin fly effect whose
 * receiver may supply the coin's tween, the money particle of a landed coin, and the panel shown or
 * hidden for analytics.
 */
using DG.Tweening;
using Modules.Core.Modules.Scripts.UI.Tools;
using Modules.LevelEvent.Scripts.UI;
using UnityEngine;

namespace Modules.LevelEvent.Scripts.Model.User.Signals
{
    public class AwaitStarsSignal : CustomCoinsAwaiter
    {
    }

    public class AwaitCustomStarsSignal : CustomCoinsAwaiter
    {
    }

    public class FlyMoneyEffectSignal
    {
        public FlyMoneyEffectSignal(CustomCoinsAwaiter awaiter, RectTransform target)
        {
            Awaiter = awaiter;
            Target = target;
        }

        public CustomCoinsAwaiter Awaiter { get; }
        public RectTransform Target { get; }
        public Tween Main { get; set; }
    }

    public class ActivateMoneyParticleSignal
    {
        public double Amount { get; set; }
        public FlyItemLogic FlyItemLogic { get; set; }
    }

    public class AnalyticsShowPanelSignal
    {
        public AnalyticsShowPanelSignal(string name, bool hide = false)
        {
            Name = name;
            Hide = hide;
        }

        public string Name { get; }
        public bool Hide { get; }
    }
}
