/*
 * Adds nothing to BaseItemMovementController and serves as the teleport TV's movement component
 * type.
 */
using Content.Scripts.Game.Items.Base;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.TeleportTV
{
    public class TVMovementController : BaseItemMovementController
    {

    }
}
