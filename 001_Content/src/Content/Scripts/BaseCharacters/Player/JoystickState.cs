namespace Content.Scripts.BaseCharacters.Player
{
    public enum JoystickState
    {
        Enabled,
        Disabled,
        NoTouch
    }
}
