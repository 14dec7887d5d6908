/*
 * Samurai view adds nothing to BaseItemView; everything is inherited.
 */
using DG.Tweening;
using Content.Scripts.Game.Items.Base;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Samurai
{
    public class SamuraiView : BaseItemView
    {
    }
}
