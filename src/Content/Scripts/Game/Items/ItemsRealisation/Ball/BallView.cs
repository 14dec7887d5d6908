/*
 * Ball view that takes all of its behaviour from the movable-object view.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;

namespace Content.Scripts.Game.Items.ItemsRealisation.Ball
{
    public class BallView : MovableObjectView
    {
    }
}
