// Stand-in for Unity's player loop: Step(dt) runs one frame (Start, FixedUpdate, physics, Update, agents, posted
// continuations, coroutines, per-frame callbacks such as UniRx timers and tweens, LateUpdate, OnGUI,
// then destruction), and Time follows it. Lifecycle messages are found by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float time)> s_destroyQueue = new List<(Object, float)>();
        private static FrameContext s_context = new FrameContext();

        public const float DefaultFrame = 1f / 60f;

        // Raised once a frame after Update and the coroutines: UniRx's time-based streams and tweens run here.
        public static event Action Updated;

        static PlayerLoop() => SynchronizationContext.SetSynchronizationContext(s_context);

        public static void Step(float dt = DefaultFrame)
        {
            if (SynchronizationContext.Current != s_context)
                SynchronizationContext.SetSynchronizationContext(s_context);
            Time.Advance(dt);
            RunStarts();
            // FixedUpdate and the physics step run exactly once a frame here, whatever dt is,
            // whereas Unity runs them zero or more times a frame to keep pace with the fixed
            // timestep.
            Broadcast("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
            Broadcast("Update");
            AI.NavMeshAgent.StepAll(Time.deltaTime);
            s_context.Run();
            foreach (var coroutine in s_coroutines.ToList())
                coroutine.Resume();
            s_coroutines.RemoveAll(c => c.IsDone);
            Safe(() => Updated?.Invoke());
            Broadcast("LateUpdate");
            // OnGUI is called once a frame here, whereas Unity calls it once per GUI event, which
            // is at least a layout pass and a repaint pass a frame.
            Broadcast("OnGUI");
            foreach (var entry in s_destroyQueue.Where(e => e.time <= Time.time).ToList())
            {
                s_destroyQueue.Remove(entry);
                Lifecycle.DestroyNow(entry.target);
            }
        }

        // Runs whole frames until the given game time has passed.
        public static void Run(float seconds, float dt = DefaultFrame)
        {
            for (float end = Time.time + seconds - dt / 2f; Time.time < end;)
                Step(dt);
        }

        // Raised by Reset, so libraries forget the statics of the last session (as a domain reload would).
        public static event Action Resetting;

        // Destroys every object and scene and forgets all frame work (the last session's awaits too) and loaded
        // assets: a fresh engine for a test or a start.
        public static void Reset()
        {
            Resetting?.Invoke();
            SceneManagement.SceneManager.Reset();
            AssetDatabase.Forget();
            Physics.Forget();
            AI.NavMeshAgent.Forget();
            s_behaviours.Clear();
            s_pendingStart.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            Updated = null;
            s_context = new FrameContext();
            SynchronizationContext.SetSynchronizationContext(s_context);
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            s_behaviours.Add(behaviour);
            s_pendingStart.Add(behaviour);
        }

        internal static void Unregister(MonoBehaviour behaviour)
        {
            s_behaviours.Remove(behaviour);
            s_pendingStart.Remove(behaviour);
            StopCoroutines(behaviour, null);
        }

        private static void RunStarts()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var ready = s_pendingStart.Where(b => b.isActiveAndEnabled).ToList();
                if (ready.Count == 0)
                    return;
                foreach (var behaviour in ready)
                {
                    s_pendingStart.Remove(behaviour);
                    Lifecycle.Call(behaviour, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (var behaviour in s_behaviours.ToList())
                if (behaviour.isActiveAndEnabled && !s_pendingStart.Contains(behaviour))
                    Lifecycle.Call(behaviour, message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            s_coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var coroutine in s_coroutines.Where(c => c.Owner == owner && (routine == null || c.Routine == routine)).ToList())
                coroutine.Stop();
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target != null && !s_destroyQueue.Any(e => ReferenceEquals(e.target, target)))
                s_destroyQueue.Add((target, Time.time + delay));
        }

        internal static void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
            }
        }

        // Runs the quitting work under a context of its own, then what it posts, until the async methods that it
        // began (such as posts to a server) have ended: the process does not end while they are in flight.
        public static void Quit(Action quitting)
        {
            var context = new FrameContext();
            SynchronizationContext.SetSynchronizationContext(context);
            quitting();
            while (context.Running > 0)
            {
                context.Run();
                Thread.Sleep(1);
            }
            SynchronizationContext.SetSynchronizationContext(s_context);
        }

        // Unity's synchronization context: continuations of awaited tasks run on the main loop.
        private sealed class FrameContext : SynchronizationContext
        {
            private readonly Queue<(SendOrPostCallback, object)> m_posted = new Queue<(SendOrPostCallback, object)>();
            private int m_running;

            // The async void methods begun under this context that have not ended.
            public int Running => m_running;

            public override void OperationStarted() => Interlocked.Increment(ref m_running);

            public override void OperationCompleted() => Interlocked.Decrement(ref m_running);

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (m_posted)
                    m_posted.Enqueue((d, state));
            }

            /// <summary>
            /// Runs the callback at once on the calling thread, whatever thread that is, whereas
            /// Unity's context does so only on the main thread and otherwise queues the callback
            /// and waits for it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);

            public void Run()
            {
                while (true)
                {
                    (SendOrPostCallback callback, object state) item;
                    lock (m_posted)
                    {
                        if (m_posted.Count == 0)
                            return;
                        item = m_posted.Dequeue();
                    }
                    Safe(() => item.callback(item.state));
                }
            }
        }
    }

    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out var method))
                return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
            return s_methods[(type, name)] = method;
        }

        internal static void Call(Component target, string name)
        {
            var method = Method(target.GetType(), name);
            if (method == null)
                return;
            PlayerLoop.Safe(() =>
            {
                if (method.Invoke(target, null) is IEnumerator routine && target is MonoBehaviour behaviour && name == "Start")
                    behaviour.StartCoroutine(routine);
            });
        }

        internal static void Awaken(Component component)
        {
            if (component.m_awoken)
                return;
            component.m_awoken = true;
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.Register(behaviour);
                Call(component, "Awake");
                if (behaviour.isActiveAndEnabled)
                    Call(component, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var component in go.m_components.ToList())
            {
                if (active && !component.m_awoken)
                    Awaken(component);
                else if (component is MonoBehaviour behaviour && behaviour.enabled && component.m_awoken)
                {
                    if (!active)
                        PlayerLoop.StopCoroutines(behaviour, null);
                    Call(component, active ? "OnEnable" : "OnDisable");
                }
            }
            foreach (var child in go.transform.m_children.ToList())
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, active);
        }

        internal static void DestroyNow(Object target)
        {
            if (target == null)
                return;
            if (target is GameObject go)
            {
                if (go.activeInHierarchy)
                    ActiveChanged(go, false);
                foreach (var t in go.transform.SelfAndDescendants().Reverse().ToList())
                    foreach (var component in t.gameObject.m_components.ToList())
                        DestroyComponent(component, false);
                if (go.transform.parent != null)
                    go.transform.parent.m_children.Remove(go.transform);
                else
                    go.m_scene.Roots.Remove(go);
                foreach (var t in go.transform.SelfAndDescendants())
                    t.gameObject.m_destroyed = true;
            }
            else if (target is Component component)
                DestroyComponent(component, true);
            else
                target.m_destroyed = true;
        }

        private static void DestroyComponent(Component component, bool single)
        {
            if (single && component is Behaviour b && b.isActiveAndEnabled && component.m_awoken)
                Call(component, "OnDisable");
            if (component.m_awoken)
                Call(component, "OnDestroy");
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Unregister(behaviour);
            component.m_destroyed = true;
            if (single)
                component.gameObject.m_components.Remove(component);
        }
    }
}
