/*
 * Three joystick states: Enabled, NoTouch and Disabled.
 */
namespace Content.Scripts.BaseCharacters.Player
{
    public enum JoystickState
    {
        Enabled,
        NoTouch,
        Disabled
    }
}
