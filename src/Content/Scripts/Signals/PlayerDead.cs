/*
 * Signal for the player's death, naming the source of the damage.
 */
namespace Content.Scripts.Signals
{
    public class PlayerDead
    {
        public string DamageSource;
    }
}
