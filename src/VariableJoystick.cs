// The Joystick Pack's VariableJoystick, as the project extends it to IJoystickMovement: the
// state (no touch / held / not allowed), the drag (MagnetOffset) and its direction, the move direction on
// the ground (kept after the finger lifts). Letting go raises OnJoystickDisable and the FingerUp signal;
// touching raises FingerDown. A joystick that is not allowed takes no touch.
using System;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Signals;
using Interfaces;
using UnityEngine;
using Zenject;

public class VariableJoystick : Joystick, IJoystickMovement
{
    [SerializeField] private JoystickType joystickType = JoystickType.Floating;
    [InjectOptional] private SignalBus m_signalBus;

    private bool m_isJoystickAllowed = true;
    private Vector3 m_moveDirection = Vector3.forward;

    public event Action OnJoystickDisable;

    public Vector2 CurrentNormalPosition => Direction;
    public float MagnetOffset => Direction.magnitude;
    public Vector2 JoystickMoveDirNormalized => Direction.normalized;
    public JoystickState State => !m_isJoystickAllowed ? JoystickState.Disabled : IsPressed ? JoystickState.Enabled : JoystickState.NoTouch;

    public bool IsJoystickAllowed
    {
        get => m_isJoystickAllowed;
        set
        {
            m_isJoystickAllowed = value;
            if (!value)
                Release();
        }
    }

    public void SetMode(JoystickType type) => joystickType = type;
    public Vector2 InputDirection() => Direction;
    public float GetMovementSpeed() => Direction.magnitude;

    public Vector3 GetMoveDirection()
    {
        if (Direction != Vector2.zero)
            m_moveDirection = new Vector3(Horizontal, 0f, Vertical);
        return m_moveDirection;
    }

    protected override bool CanPress => m_isJoystickAllowed;

    protected override void OnPress()
    {
        Debug.Log($"[Joystick] {name} held at ({Horizontal:0.##}, {Vertical:0.##})");
        m_signalBus?.TryFire(new FingerDown());
    }

    protected override void OnRelease()
    {
        Debug.Log($"[Joystick] {name} released");
        OnJoystickDisable?.Invoke();
        m_signalBus?.TryFire(new FingerUp());
    }
}
