/*
 * Two player visibility states: visible or invisible.
 */
namespace Content.Scripts.BaseCharacters.Player
{
    public enum PlayerVisibilityState
    {
        Visible,
        Invisible
    }
}
