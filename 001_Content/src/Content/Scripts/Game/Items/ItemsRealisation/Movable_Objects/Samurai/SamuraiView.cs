using DG.Tweening;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Sound;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Samurai
{
    public class SamuraiView : BaseItemView
    {
    }
}
