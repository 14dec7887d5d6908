/*
 * Signal telling listeners whether the player's sound should be muted.
 */
namespace Content.Scripts.Signals
{
    public class PlayerChangeSound
    {
        public bool MuteSound;
    }
}
