/*
 * Fired with the session args of a level's end so that the parts showing the result add their data.
 */
namespace Raldetra.GameCore.Signals
{
    using Gameplay;

    public class SessionArgsFillSignal
    {
        public SessionArgsFillSignal(SessionArgs session) => Session = session;

        public SessionArgs Session { get; }
    }
}
