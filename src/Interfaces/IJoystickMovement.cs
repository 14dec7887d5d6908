/*
 * Contract for joystick movement input. It exposes the state and a disable event, the normalized
 * position and direction, a magnet offset, and a move direction and speed for callers to read.
 */
using System;
using Content.Scripts.BaseCharacters.Player;
using UnityEngine;

namespace Interfaces
{
    public interface IJoystickMovement
    {
        event Action OnJoystickDisable;
        Vector2 CurrentNormalPosition { get; }
        bool IsJoystickAllowed { get; set; }
        JoystickState State { get; }
        float MagnetOffset { get; }
        Vector2 JoystickMoveDirNormalized { get; }
        Vector3 GetMoveDirection();
        Vector2 InputDirection();
        float GetMovementSpeed();
    }
}
