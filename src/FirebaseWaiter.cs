/*
 * Holds startup until FirebaseManager has finished its dependency check and fetch attempt. Execute
 * watches IsFetchTried for a true value. On the first true, it drops its subscription and
 * completes with true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Raldetra.Core;
using JetBrains.Annotations;
using Modules.Core.Scripts.Waiters;
using UniRx;
using Zenject;

// ReSharper disable once CheckNamespace (DI need this)
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class FirebaseWaiter : AbstractWaiter
{
    [Inject] private FirebaseConfig m_config;
    [Inject] private FirebaseManager m_firebaseManager;

    private readonly List<IDisposable> m_subscribers = new List<IDisposable>();

    public override int Order => 0;

    [SuppressMessage("Style", "IDE0051")]
    [SuppressMessage("Style", "IDE0060")]
    protected override void Execute()
    {
        m_subscribers.Add(m_firebaseManager.IsFetchTried.Where(isTried => isTried).Subscribe(_ =>
        {
            ClearSubscribers();
            // This completes with true even when the dependencies or the fetch failed; IsFetched
            // on the manager tells those cases apart.
            Complete(true);
        }));
    }

    private void ClearSubscribers()
    {
        m_subscribers.ForEach(subscriber => subscriber.Dispose());
        m_subscribers.Clear();
    }
}
