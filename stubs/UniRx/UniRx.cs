// Stand-in for UniRx: observables, subjects and reactive properties; time-based streams (Timer,
// EveryUpdate) run on the engine's player loop in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Builds the streams on System.IObservable: operators wrap their source in an anonymous
    /// observable whose observer forwards each value, reactive properties push through a lazily
    /// made subject, and time streams hook PlayerLoop.Updated while coroutines run on one hidden
    /// dispatcher object.
    /// </summary>
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    /// <summary>
    /// Offers only OnNext, so its observers never get OnCompleted or OnError from it; UniRx's
    /// Subject also has both.
    /// </summary>
    public class Subject<T> : IObservable<T>
    {
        private readonly List<IObserver<T>> m_observers = new List<IObserver<T>>();

        public void OnNext(T value)
        {
            foreach (var observer in m_observers.ToArray())
                observer.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            m_observers.Add(observer);
            return Disposable.Create(() => m_observers.Remove(observer));
        }
    }

    [Serializable]
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        [SerializeField] private T value;
        [NonSerialized] private Subject<T> m_subject;

        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) => value = initialValue;

        private Subject<T> Changes => m_subject ??= new Subject<T>();

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                    return;
                SetValueAndForceNotify(value);
            }
        }

        public void SetValueAndForceNotify(T newValue)
        {
            value = newValue;
            Changes.OnNext(newValue);
        }

        // A subscriber gets the current value at once, then every change.
        public IDisposable Subscribe(IObserver<T> observer)
        {
            var subscription = Changes.Subscribe(observer);
            observer.OnNext(value);
            return subscription;
        }
    }

    [Serializable] public class BoolReactiveProperty : ReactiveProperty<bool> { public BoolReactiveProperty() { } public BoolReactiveProperty(bool initialValue) : base(initialValue) { } }
    [Serializable] public class IntReactiveProperty : ReactiveProperty<int> { public IntReactiveProperty() { } public IntReactiveProperty(int initialValue) : base(initialValue) { } }
    [Serializable] public class DoubleReactiveProperty : ReactiveProperty<double> { public DoubleReactiveProperty() { } }

    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    // The hidden object that runs UniRx's coroutines on the player loop.
    internal sealed class MainThreadDispatcher : MonoBehaviour
    {
        private static MainThreadDispatcher s_instance;

        internal static Coroutine Run(System.Collections.IEnumerator routine)
        {
            if (s_instance == null)
            {
                var host = new GameObject(nameof(MainThreadDispatcher));
                DontDestroyOnLoad(host);
                s_instance = host.AddComponent<MainThreadDispatcher>();
            }
            return s_instance.StartCoroutine(routine);
        }

        internal static void Stop(Coroutine routine)
        {
            if (s_instance != null && routine != null)
                s_instance.StopCoroutine(routine);
        }
    }

    public static class Disposable
    {
        public static IDisposable Create(Action dispose) => new ActionDisposable(dispose);

        private sealed class ActionDisposable : IDisposable
        {
            private Action m_dispose;
            public ActionDisposable(Action dispose) => m_dispose = dispose;

            public void Dispose()
            {
                var dispose = m_dispose;
                m_dispose = null;
                dispose?.Invoke();
            }
        }
    }

    public static class Observable
    {
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => new AnonymousObservable<T>(subscribe);

        // Fires once after dueTime of game time, then completes.
        public static IObservable<long> Timer(TimeSpan dueTime) => Timer(dueTime, null);

        public static IObservable<long> EveryUpdate() => Create<long>(observer =>
        {
            long frame = 0;
            void Tick() => observer.OnNext(frame++);
            PlayerLoop.Updated += Tick;
            return Disposable.Create(() => PlayerLoop.Updated -= Tick);
        });

        private static IObservable<long> Timer(TimeSpan dueTime, TimeSpan? period) => Create<long>(observer =>
        {
            float next = Time.time + (float)dueTime.TotalSeconds;
            long count = 0;
            void Tick()
            {
                if (Time.time < next - 0.0001f)
                    return;
                observer.OnNext(count++);
                if (period == null)
                {
                    PlayerLoop.Updated -= Tick;
                    observer.OnCompleted();
                }
                else
                    next += Math.Max((float)period.Value.TotalSeconds, 0.0001f);
            }
            PlayerLoop.Updated += Tick;
            return Disposable.Create(() => PlayerLoop.Updated -= Tick);
        });

        /// <summary>
        /// Returns the source unchanged, so values come on the sender's thread at the moment it
        /// sends them; UniRx's version posts them to the main thread.
        /// </summary>
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) => source;

        // Runs the coroutine on the player loop; emits once and completes when it ends.
        public static IObservable<Unit> FromCoroutine(Func<System.Threading.CancellationToken, System.Collections.IEnumerator> coroutine) => Create<Unit>(observer =>
        {
            var cancel = new System.Threading.CancellationTokenSource();
            var routine = MainThreadDispatcher.Run(Wrap());
            System.Collections.IEnumerator Wrap()
            {
                yield return coroutine(cancel.Token);
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }
            return Disposable.Create(() =>
            {
                cancel.Cancel();
                MainThreadDispatcher.Stop(routine);
            });
        });

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Create<T>(o =>
        {
            bool hasLast = false;
            T last = default;
            return source.Subscribe(new AnonymousObserver<T>(v =>
            {
                if (hasLast && EqualityComparer<T>.Default.Equals(last, v))
                    return;
                hasLast = true;
                last = v;
                o.OnNext(v);
            }, o.OnError, o.OnCompleted));
        });

        /// <summary>
        /// Starts at default(T), so a subscriber gets default(T) before the source sends anything,
        /// and a first value equal to it is dropped; UniRx's read-only property waits for the first
        /// value and always passes that one on.
        /// </summary>
        public static IReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source)
        {
            var property = new ReactiveProperty<T>();
            source.Subscribe(v => property.Value = v);
            return property;
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) =>
            Create<T>(o => source.Subscribe(new AnonymousObserver<T>(v => { if (predicate(v)) o.OnNext(v); }, o.OnError, o.OnCompleted)));

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) =>
            Create<TR>(o => source.Subscribe(new AnonymousObserver<T>(v => o.OnNext(selector(v)), o.OnError, o.OnCompleted)));

        /// <summary>
        /// When the source completes without a value, this completes too; UniRx's First sends an
        /// InvalidOperationException through OnError instead.
        /// </summary>
        public static IObservable<T> First<T>(this IObservable<T> source) => Create<T>(o =>
        {
            IDisposable subscription = null;
            bool done = false;
            subscription = source.Subscribe(new AnonymousObserver<T>(v =>
            {
                if (done)
                    return;
                done = true;
                o.OnNext(v);
                o.OnCompleted();
                subscription?.Dispose();
            }, o.OnError, o.OnCompleted));
            if (done)
                subscription.Dispose();
            return subscription;
        });

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
            source.Subscribe(new AnonymousObserver<T>(onNext, e => throw e, null));

        private sealed class AnonymousObservable<T> : IObservable<T>
        {
            private readonly Func<IObserver<T>, IDisposable> m_subscribe;
            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) => m_subscribe = subscribe;
            public IDisposable Subscribe(IObserver<T> observer) => m_subscribe(observer);
        }
    }

    internal sealed class AnonymousObserver<T> : IObserver<T>
    {
        private readonly Action<T> m_onNext;
        private readonly Action<Exception> m_onError;
        private readonly Action m_onCompleted;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            m_onNext = onNext;
            m_onError = onError;
            m_onCompleted = onCompleted;
        }

        public void OnNext(T value) => m_onNext?.Invoke(value);
        public void OnError(Exception error) => m_onError?.Invoke(error);
        public void OnCompleted() => m_onCompleted?.Invoke();
    }
}
