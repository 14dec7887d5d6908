// Stand-in for Zenject's signals: SignalBus (declare, fire, subscribe, unsubscribe, GetStream),
// SignalBusInstaller and DiContainer.DeclareSignal. Every container has its own bus (made when first
// asked for); a bus hands what it does not declare to its parent container's bus, so signals declared
// in the project context are shared by every scene and module below it. The subscriptions made through
// a bus end when its container is disposed.
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Zenject
{
    /// <summary>
    /// This binder only keeps its declaration and offers no settings, unlike Zenject, whose signal
    /// declaration binders offer settings such as RequireSubscriber, OptionalSubscriber and
    /// RunAsync; here every declared signal behaves one fixed way and Fire calls its subscribers
    /// synchronously.
    /// </summary>
    public class DeclareSignalBinder
    {
        private readonly SignalBus.Declaration m_declaration;

        internal DeclareSignalBinder(SignalBus.Declaration declaration) => m_declaration = declaration;
    }

    // Binds SignalBus so that each container resolves its own bus.
    public class SignalBusInstaller : Installer<SignalBusInstaller>
    {
        public override void InstallBindings()
        {
            var container = Container;
            if (!container.BindsLocally(typeof(SignalBus)))
                container.Bind<SignalBus>().FromMethod(c => SignalBus.Of(c.Container ?? container));
        }
    }

    public partial class DiContainer
    {
        internal SignalBus m_signalBus;

        public DeclareSignalBinder DeclareSignal<TSignal>() => DeclareSignal(typeof(TSignal));
        public DeclareSignalBinder DeclareSignal(Type signalType) => new DeclareSignalBinder(SignalBus.Of(this).Declare(signalType));

        internal bool BindsLocally(Type contract) => m_bindings.TryGetValue(contract, out var list) && list.Count > 0;
    }

    public class SignalBus : ILateDisposable
    {
        internal sealed class Declaration
        {
            public Type Type;
            public readonly List<Subscription> Subscriptions = new List<Subscription>();
        }

        internal sealed class Subscription
        {
            public object Key;
            public Action<object> Call;
            public SignalBus Owner;
            public Declaration Declaration;
        }

        private readonly Dictionary<Type, Declaration> m_declarations = new Dictionary<Type, Declaration>();
        private readonly List<Subscription> m_subscriptions = new List<Subscription>();
        private bool m_disposed;

        internal SignalBus(SignalBus parent) => ParentBus = parent;

        public SignalBus ParentBus { get; }

        internal static SignalBus Of(DiContainer container)
        {
            if (container.m_signalBus == null)
            {
                container.m_signalBus = new SignalBus(container.ParentContainer == null ? null : Of(container.ParentContainer));
                container.Kernel.Add(container.m_signalBus);
            }
            return container.m_signalBus;
        }

        internal Declaration Declare(Type type)
        {
            if (!m_declarations.TryGetValue(type, out var declaration))
                m_declarations[type] = declaration = new Declaration { Type = type };
            return declaration;
        }

        public void Fire<TSignal>() => Fire(typeof(TSignal), Activator.CreateInstance(typeof(TSignal)), true);
        public void Fire<TSignal>(TSignal signal) => Fire(TypeOf(signal, typeof(TSignal)), signal, true);
        public void TryFire<TSignal>(TSignal signal) => Fire(TypeOf(signal, typeof(TSignal)), signal, false);

        public void Subscribe<TSignal>(Action callback) => Add(typeof(TSignal), callback, s => callback());
        public void Subscribe<TSignal>(Action<TSignal> callback) => Add(typeof(TSignal), callback, s => callback((TSignal)s));
        public void Unsubscribe<TSignal>(Action callback) => Remove(typeof(TSignal), callback, true);
        public void Unsubscribe<TSignal>(Action<TSignal> callback) => Remove(typeof(TSignal), callback, true);
        public void TryUnsubscribe<TSignal>(Action callback) => Remove(typeof(TSignal), callback, false);
        public void TryUnsubscribe<TSignal>(Action<TSignal> callback) => Remove(typeof(TSignal), callback, false);

        public IObservable<TSignal> GetStream<TSignal>() => Observable.Create<TSignal>(observer =>
        {
            var key = new object();
            Add(typeof(TSignal), key, s => observer.OnNext((TSignal)s));
            return Disposable.Create(() => Remove(typeof(TSignal), key, false));
        });

        public void LateDispose()
        {
            m_disposed = true;
            foreach (var subscription in m_subscriptions)
                subscription.Declaration.Subscriptions.Remove(subscription);
            m_subscriptions.Clear();
        }

        private Declaration Find(Type type)
        {
            for (var bus = this; bus != null; bus = bus.ParentBus)
                if (bus.m_declarations.TryGetValue(type, out var declaration))
                    return declaration;
            return null;
        }

        // The signal's own type when it is declared, else the type it was fired as.
        private Type TypeOf(object signal, Type firedAs) => signal == null || (firedAs != null && Find(signal.GetType()) == null) ? firedAs : signal.GetType();

        private void Fire(Type type, object signal, bool required)
        {
            if (type == null)
                throw new ZenjectException("Cannot fire a null signal");
            var declaration = Find(type);
            if (declaration == null)
            {
                if (required)
                    throw new ZenjectException($"Fired undeclared signal '{DiContainer.Name(type)}': declare it with Container.DeclareSignal<{DiContainer.Name(type)}>() in an installer");
                return;
            }
            var subscriptions = declaration.Subscriptions.ToList();
            foreach (var subscription in subscriptions)
                if (declaration.Subscriptions.Contains(subscription))
                    subscription.Call(signal);
        }

        // Zenject refuses a second subscription of the same callback; here it is ignored.
        private void Add(Type type, object key, Action<object> call)
        {
            var declaration = Find(type)
                ?? throw new ZenjectException($"Subscribed to undeclared signal '{DiContainer.Name(type)}': declare it with Container.DeclareSignal<{DiContainer.Name(type)}>() in an installer");
            if (declaration.Subscriptions.Any(s => Equals(s.Key, key)))
                return;
            var subscription = new Subscription { Key = key, Call = call, Owner = this, Declaration = declaration };
            declaration.Subscriptions.Add(subscription);
            m_subscriptions.Add(subscription);
        }

        // After the bus's container is disposed (its subscriptions ended), Unsubscribe does not complain.
        private void Remove(Type type, object key, bool required)
        {
            var declaration = Find(type);
            var subscription = declaration?.Subscriptions.FirstOrDefault(s => Equals(s.Key, key));
            if (subscription == null)
            {
                if (required && !m_disposed)
                    throw new ZenjectException(declaration == null ? $"Unsubscribed from undeclared signal '{DiContainer.Name(type)}'"
                        : $"Unsubscribed from signal '{DiContainer.Name(type)}' with a callback that is not subscribed");
                return;
            }
            declaration.Subscriptions.Remove(subscription);
            subscription.Owner.m_subscriptions.Remove(subscription);
        }
    }
}
