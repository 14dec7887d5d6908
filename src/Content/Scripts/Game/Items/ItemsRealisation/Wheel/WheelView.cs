/*
 * Wheel view adds nothing to MovableObjectView; everything is inherited.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;

namespace Content.Scripts.Game.Items.ItemsRealisation.Wheel
{
    public class WheelView : MovableObjectView
    {
    }
}
