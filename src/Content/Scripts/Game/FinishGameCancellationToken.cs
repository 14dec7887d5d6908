/*
 * Shares one process-wide cancellation source. CancelSource cancels it, creating one first if it
 * is null. CreateNewRoot swaps in a fresh source, so later Token reads are uncancelled while
 * tokens already handed out keep the old state.
 */
using System.Threading;

namespace Content.Scripts.Game
{
    public static class FinishGameCancellationToken
    {
        private static CancellationTokenSource rootSource =
            new CancellationTokenSource();

        public static CancellationToken Token
        {
            get => rootSource.Token;
        }

        public static void CancelSource()
        {
            if (rootSource == null)
            {
                rootSource = new CancellationTokenSource();
            }

            rootSource.Cancel();
        }

        public static void CreateNewRoot()
        {
            rootSource = new CancellationTokenSource();
        }
    }
}
