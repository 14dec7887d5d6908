/*
 * Lets callers poll, through one read-only flag, whether loading has finished.
 */
namespace Raldetra.GameCore.Gameplay.Interfaces
{
    public interface ILoadingState
    {
        bool IsComplete { get; }
    }
}
