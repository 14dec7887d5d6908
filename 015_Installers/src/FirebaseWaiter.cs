using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Raldetra.Core;
using JetBrains.Annotations;
using Logger = Raldetra.Core.Logger;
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
    protected override void Execute() { }

    private void ClearSubscribers() { }
}
