/*
 * Cannon movement reuses MovableObjectMovementController unchanged; the subclass declares no
 * members.
 */
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon
{
    public class CannonMovementController : MovableObjectMovementController
    {
    }
}
