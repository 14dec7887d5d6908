/*
 * Fridge movement that uses the falling-object movement controller's behaviour without any change.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem;
using DG.Tweening;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fridge
{
    public class FridgeMovementController : FallingObjectMovementController
    {
    }
}
