/*
 * Cactus movement that takes all of its behaviour from the falling-object movement.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem;

namespace Content.Scripts.Game.Items.ItemsRealisation.Cactus
{
    public class CactusMovementController : FallingObjectMovementController
    {
    }
}
