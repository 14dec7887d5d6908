/*
 * Two states a character can be in: enabled or disabled.
 */
namespace Content.Scripts.BaseCharacters
{
    public enum CharacterState
    {
        Enabled,
        Disabled
    }
}
