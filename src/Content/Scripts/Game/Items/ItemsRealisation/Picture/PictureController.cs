/*
 * Picture controller that inherits all of its behaviour from the falling-object controller.
 */
using Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Picture
{
    public class PictureController : FallingObjectController
    {
    }
}
