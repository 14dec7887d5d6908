// Stand-in for Cysharp's UniTask: a task-like value over a Task (continuations run on the player loop
// through Unity's synchronization context) and Forget with an exception handler.
using System;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    public readonly struct UniTask
    {
        internal readonly Task m_task;
        public UniTask(Task task) => m_task = task;
        public static UniTask CompletedTask => new UniTask(Task.CompletedTask);
        public System.Runtime.CompilerServices.TaskAwaiter GetAwaiter() => (m_task ?? Task.CompletedTask).GetAwaiter();
        public static implicit operator UniTask(Task task) => new UniTask(task);
    }

    public static class UniTaskExtensions
    {
        public static async void Forget(this UniTask task, Action<Exception> exceptionHandler, bool handleExceptionOnMainThread = true)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                exceptionHandler?.Invoke(e);
            }
        }
    }
}
