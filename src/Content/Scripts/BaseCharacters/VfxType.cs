/*
 * Kinds of character effects for player and enemy events.
 */
namespace Content.Scripts.BaseCharacters
{
    public enum VfxType
    {
        PlayerFlow,
        PlayerDeath,
        EnemyDeath,
        EnemyFire
    }
}
