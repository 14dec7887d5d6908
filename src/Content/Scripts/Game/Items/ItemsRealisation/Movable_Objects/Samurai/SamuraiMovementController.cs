/*
 * Samurai movement reuses MovableObjectMovementController unchanged; the subclass declares no
 * members.
 */
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Samurai
{
    public class SamuraiMovementController : MovableObjectMovementController
    {
    }
}
