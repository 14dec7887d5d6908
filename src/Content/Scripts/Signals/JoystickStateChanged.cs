/*
 * A message class whose only data is one JoystickState value.
 */
using Content.Scripts.BaseCharacters.Player;

namespace Content.Scripts.Signals
{
    public class JoystickStateChanged
    {
        public JoystickState state;
    }
}
