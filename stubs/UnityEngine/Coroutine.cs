// Stand-in for Unity's coroutines and yield instructions: null waits a frame, WaitForSeconds waits game
// time, WaitUntil polls each frame, a nested IEnumerator runs in place, a Coroutine or
// AsyncOperation is waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
            if (routine != null)
                m_stack.Push(routine);
        }

        internal MonoBehaviour Owner { get; }
        internal IEnumerator Routine { get; }
        internal bool IsDone => m_stack.Count == 0;

        internal void Stop() => m_stack.Clear();

        internal void Resume()
        {
            if (IsDone || !Ready())
                return;
            m_waitFor = null;
            while (m_stack.Count > 0)
            {
                var top = m_stack.Peek();
                bool moved = false;
                PlayerLoop.Safe(() => moved = top.MoveNext());
                if (IsDone)
                    return;
                if (!moved)
                {
                    m_stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_waitFor = current is WaitForSeconds seconds ? Time.time + seconds.m_Seconds - 0.0001f : current;
                if (current is Coroutine || current is AsyncOperation)
                {
                    if (Ready())
                        continue;
                }
                return;
            }
        }

        private bool Ready()
        {
            switch (m_waitFor)
            {
                case float until: return Time.time >= until;
                case Coroutine other: return other.IsDone;
                case AsyncOperation operation: return operation.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) => m_predicate = predicate;
        public override bool keepWaiting => !m_predicate();
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_until;
        public WaitForSecondsRealtime(float time) => m_until = Time.unscaledTime + time;
        /// <summary>
        /// Time is read from Time.unscaledTime, where Unity's WaitForSecondsRealtime reads
        /// Time.realtimeSinceStartup. The 0.0001 margin lets a wait that ends exactly on a frame's
        /// time finish in that frame.
        /// </summary>
        public override bool keepWaiting => Time.unscaledTime < m_until - 0.0001f;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        // Completes on the next frame, as Unity's loading operations do at the earliest.
        internal AsyncOperation CompleteNextFrame(Action onDone = null)
        {
            void Complete()
            {
                PlayerLoop.Updated -= Complete;
                onDone?.Invoke();
                isDone = true;
            }
            PlayerLoop.Updated += Complete;
            return this;
        }

        internal void CompleteNow()
        {
            isDone = true;
        }
    }
}
