/*
 * Fan movement reuses MovableObjectMovementController unchanged; the subclass declares no members.
 */
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fan
{
    public class FanMovementController : MovableObjectMovementController
    {
    }
}
