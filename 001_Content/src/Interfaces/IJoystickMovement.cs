using System;
using UnityEngine;

namespace Interfaces
{
    public interface IJoystickMovement
    {
        event Action OnJoystickDisable;
        Vector2 CurrentNormalPosition { get; }
        bool IsJoystickAllowed { get; set; }
    }
}
