/*
 * What a widget waits for before it shows or hides: another widget's animation end, with a delay.
 * SubscribersContainer keeps the pairs of widgets that were chained without a subscriber and frees them.
 */
using System.Collections.Generic;
using Raldetra.Core.Ui.Widgets;

namespace Raldetra.Core.Ui.Subscribers
{
    public class AnimatedWidgetShowStartWithDelay
    {
        public AnimatedWidgetShowStartWithDelay(float delay, UiAnimatedWidget widget)
        {
            Delay = delay;
            Widget = widget;
        }

        public float Delay { get; }
        public UiAnimatedWidget Widget { get; }
    }

    public class AnimatedWidgetAnimationFinish
    {
        public AnimatedWidgetAnimationFinish(UiAnimatedWidget widget) => Widget = widget;

        public UiAnimatedWidget Widget { get; }
    }

    public class AnimatedWidgetHideStartWithDelay
    {
        public AnimatedWidgetHideStartWithDelay(float delay, UiAnimatedWidget widget)
        {
            Delay = delay;
            Widget = widget;
        }

        public float Delay { get; }
        public UiAnimatedWidget Widget { get; }
    }

    public class SubscribersContainer
    {
        private readonly List<(UiAnimatedWidget widget, UiAnimatedWidget lastWidget)> m_exchanged = new List<(UiAnimatedWidget, UiAnimatedWidget)>();

        public void Exchange(UiAnimatedWidget widget, UiAnimatedWidget lastWidget) => m_exchanged.Add((widget, lastWidget));

        public void UnSubscribeAll() => m_exchanged.Clear();
    }
}
