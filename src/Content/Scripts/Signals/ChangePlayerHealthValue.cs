/*
 * Signal carrying the player's health count and the amount it changed by.
 */
namespace Content.Scripts.Signals
{
    public class ChangePlayerHealthValue
    {
        public int HealthCount;
        public int ChangeValue;
    }
}
