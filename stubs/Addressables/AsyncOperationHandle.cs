// Stand-in for Addressables' operation handles (UnityEngine.ResourceManagement.AsyncOperations) and the
// ResourceManager's chain and completed operations. A handle wraps one operation; an operation started by
// Addressables completes on a later frame of the player loop.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>
    /// Each handle wraps a shared HandleOperation whose completion runs its queued Completed
    /// callbacks once and unhooks its player-loop step; a chain operation completes with whatever
    /// the handle made by its callback completes with.
    /// </summary>
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    internal sealed class HandleOperation
    {
        private readonly List<(Delegate key, Action<HandleOperation> action)> m_completed = new List<(Delegate, Action<HandleOperation>)>();
        private Action m_step;

        internal HandleOperation(string name) => DebugName = name;

        internal string DebugName { get; }
        internal object Result { get; private set; }
        internal AsyncOperationStatus Status { get; private set; }
        internal Exception Error { get; private set; }
        internal int References { get; set; } = 1;
        internal bool Released { get; set; }
        internal bool IsDone => Status != AsyncOperationStatus.None;

        // Completes on a later frame of the player loop than the one it was started in, producing its result then.
        internal static HandleOperation Later(string name, Func<object> produce)
        {
            var operation = new HandleOperation(name);
            var frame = Time.frameCount;
            operation.m_step = () =>
            {
                if (Time.frameCount > frame)
                    operation.Finish(produce);
            };
            PlayerLoop.Updated += operation.m_step;
            return operation;
        }

        internal static HandleOperation Done(string name, object result, string error)
        {
            var operation = new HandleOperation(name);
            operation.Complete(result, string.IsNullOrEmpty(error) ? null : new Exception(error));
            return operation;
        }

        internal void Finish(Func<object> produce)
        {
            if (IsDone)
                return;
            object result = null;
            Exception error = null;
            try
            {
                result = produce();
            }
            catch (Exception e)
            {
                error = e;
            }
            Complete(result, error);
        }

        internal void Complete(object result, Exception error)
        {
            if (IsDone)
                return;
            if (m_step != null)
                PlayerLoop.Updated -= m_step;
            m_step = null;
            Result = result;
            Error = error;
            Status = error == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            if (error != null)
                Debug.LogError($"[Addressables] {DebugName} failed: {error.Message}");
            var callbacks = m_completed.ToArray();
            m_completed.Clear();
            foreach (var callback in callbacks)
                Call(callback.action);
        }

        internal void AddCompleted(Delegate key, Action<HandleOperation> action)
        {
            if (IsDone)
                Call(action);
            else
                m_completed.Add((key, action));
        }

        internal void RemoveCompleted(Delegate key)
        {
            if (key == null)
                return;
            var index = m_completed.FindIndex(c => Equals(c.key, key));
            if (index >= 0)
                m_completed.RemoveAt(index);
        }

        internal Task<T> GetTask<T>()
        {
            if (IsDone)
                return Task.FromResult(Result is T done ? done : default);
            var source = new TaskCompletionSource<T>();
            AddCompleted(null, o => source.TrySetResult(o.Result is T result ? result : default));
            return source.Task;
        }

        private void Call(Action<HandleOperation> action)
        {
            try
            {
                action(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public struct AsyncOperationHandle<TObject>
    {
        internal readonly HandleOperation m_Operation;

        internal AsyncOperationHandle(HandleOperation operation) => m_Operation = operation;

        /// <summary>
        /// On a handle with no operation, this stub gives default for Result and a finished Task of
        /// default, where Addressables throws an invalid-handle exception.
        /// </summary>
        public TObject Result => m_Operation != null && m_Operation.Result is TObject result ? result : default;
        public Task<TObject> Task => m_Operation?.GetTask<TObject>() ?? System.Threading.Tasks.Task.FromResult(default(TObject));

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { if (m_Operation != null && value != null) m_Operation.AddCompleted(value, o => value(new AsyncOperationHandle<TObject>(o))); }
            remove => m_Operation?.RemoveCompleted(value);
        }

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> handle) => new AsyncOperationHandle(handle.m_Operation);
    }

    public struct AsyncOperationHandle
    {
        internal readonly HandleOperation m_Operation;

        internal AsyncOperationHandle(HandleOperation operation) => m_Operation = operation;

        public bool IsValid() => m_Operation != null && !m_Operation.Released;
        public AsyncOperationHandle<T> Convert<T>() => new AsyncOperationHandle<T>(m_Operation);
    }
}

namespace UnityEngine.ResourceManagement
{
    public class ResourceManager
    {
        // A handle already done: succeeded, or failed with the given message.
        public AsyncOperationHandle<TObject> CreateCompletedOperation<TObject>(TObject result, string errorMsg) =>
            new AsyncOperationHandle<TObject>(HandleOperation.Done(typeof(TObject).Name, result, errorMsg));

        // Done when the dependency is done and the handle the callback makes of it is done, with that result.
        public AsyncOperationHandle<TObject> CreateChainOperation<TObject, TObjectDependency>(AsyncOperationHandle<TObjectDependency> dependentOp,
            Func<AsyncOperationHandle<TObjectDependency>, AsyncOperationHandle<TObject>> callback)
        {
            var chain = new HandleOperation($"Chain<{typeof(TObject).Name},{typeof(TObjectDependency).Name}>");
            if (dependentOp.m_Operation == null)
                chain.Complete(null, new Exception("the dependency is an invalid handle"));
            else
                dependentOp.m_Operation.AddCompleted(null, d => Follow(chain, callback(new AsyncOperationHandle<TObjectDependency>(d)).m_Operation));
            return new AsyncOperationHandle<TObject>(chain);
        }

        private static void Follow(HandleOperation chain, HandleOperation next)
        {
            if (next == null)
                chain.Complete(null, new Exception("the chain callback gave an invalid handle"));
            else
                next.AddCompleted(null, n => chain.Complete(n.Result, n.Status == AsyncOperationStatus.Failed ? n.Error ?? new Exception("failed") : null));
        }
    }
}
