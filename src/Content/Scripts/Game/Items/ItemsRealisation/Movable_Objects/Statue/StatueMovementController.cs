/*
 * Statue movement reuses MovableObjectMovementController unchanged; the subclass declares no
 * members.
 */
using System;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;
using Random = System.Random;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Statue
{
    public class StatueMovementController : MovableObjectMovementController
    {
    }
}
