/*
 * Receives the number of a completed level.
 */
namespace Raldetra.Core.Analytics
{
	public interface ILevelCompleteListener
	{
		void OnLevelComplete(int levelNumber);
	}
}
