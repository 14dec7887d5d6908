/*
 * Keeps a module's subscriptions: each can carry a key to be freed alone, and all are freed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Raldetra.Core.UI
{
    public class SubscribersContainer
    {
        /// <summary>
        /// A null key is allowed, and UnsubscribeByKey(null) then frees every subscription added
        /// without a key, since Equals(null, null) is true.
        /// </summary>
        private readonly List<(object key, IDisposable subscription)> m_subscriptions = new List<(object, IDisposable)>();

        public void Subscribe<T>(IObservable<T> observable, Action<T> callback, object key = null)
        {
            m_subscriptions.Add((key, observable.Subscribe(callback)));
        }

        public void UnsubscribeByKey(object key)
        {
            // ToList copies the matches before the loop, so removing entries from the list while
            // iterating does not break the enumeration.
            foreach (var item in m_subscriptions.Where(s => Equals(s.key, key)).ToList())
            {
                item.subscription.Dispose();
                m_subscriptions.Remove(item);
            }
        }

        public void CleanSubscribers()
        {
            m_subscriptions.ForEach(s => s.subscription.Dispose());
            m_subscriptions.Clear();
        }
    }
}
