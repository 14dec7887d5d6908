/*
 * Fridge view that adds nothing to the falling-object view.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fridge
{
    public class FridgeView : FallingObjectView
    {
    }
}
