/*
 * Signal reporting whether the player is currently detected.
 */
namespace Content.Scripts.Signals
{
    public class PlayerDetectedState
    {
        public bool IsDetected;
    }
}
