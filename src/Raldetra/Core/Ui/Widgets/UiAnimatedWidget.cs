/*
 * A widget of a panel that shows with its data and reports when its animation has finished; a widget
 * subscribed to another (AnimatedWidgetAnimationFinish, AnimatedWidgetShowStartWithDelay) appears only
 * once that one has finished, so a panel's widgets show one after another. UiAnimatedWidget<TData>
 * keeps the data typed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldetra.Core.Ui.Subscribers;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Ui.Widgets
{
    public abstract class UiAnimatedWidget : MonoBehaviour
    {
        private readonly List<object> m_subscribers = new List<object>();

        [Inject] protected SignalBus SignalBus { get; }

        public UIPanelData Data { get; private set; }
        public virtual Type DataType => null;
        public bool IsAnimationFinished { get; private set; }
        public event Action<UiAnimatedWidget> AnimationFinished;

        // A widget whose animation ends later (a payout) says so itself through FinishAnimation.
        protected virtual bool FinishesOnShow => true;

        public virtual void ShowWidget(UIPanelData data = null, bool immediate = false)
        {
            Data = data;
            IsAnimationFinished = false;
            var previous = m_subscribers.OfType<AnimatedWidgetAnimationFinish>().Select(s => s.Widget).FirstOrDefault(w => !w.IsAnimationFinished);
            if (previous == null || immediate)
            {
                Appear();
                return;
            }
            gameObject.SetActive(false);
            var delay = m_subscribers.OfType<AnimatedWidgetShowStartWithDelay>().Sum(s => s.Delay);
            Action<UiAnimatedWidget> onFinished = null;
            onFinished = w =>
            {
                w.AnimationFinished -= onFinished;
                Observable.Timer(TimeSpan.FromSeconds(delay)).Subscribe(_ => Appear());
            };
            previous.AnimationFinished += onFinished;
        }

        public virtual void HideWidget(bool immediate = false)
        {
            m_subscribers.Clear();
            IsAnimationFinished = false;
            gameObject.SetActive(false);
        }

        public bool TryAddSubscriber(object subscriber)
        {
            m_subscribers.Add(subscriber);
            return true;
        }

        protected void FinishAnimation()
        {
            IsAnimationFinished = true;
            AnimationFinished?.Invoke(this);
        }

        private void Appear()
        {
            gameObject.SetActive(true);
            if (FinishesOnShow)
                FinishAnimation();
        }
    }

    public abstract class UiAnimatedWidget<TData> : UiAnimatedWidget where TData : UIPanelData
    {
        public override Type DataType => typeof(TData);
        public new TData Data => base.Data as TData;
        protected TData ParsedData => Data;
    }
}
