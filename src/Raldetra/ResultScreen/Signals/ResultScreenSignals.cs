/*
 * Signals of the result screen: replay the level; a star of the stars widget fills.
 */
namespace Raldetra.ResultScreen.Signals
{
    public class ReplaySignal
    {
    }

    public class ResultScreenStarFillInPlaySignal
    {
        public ResultScreenStarFillInPlaySignal(int starId) => StarId = starId;

        public int StarId { get; }
    }
}
