using Cinemachine;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Game.Items.Players;
using DG.Tweening;
using Raldetra.Content.Player;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.Fan
{
    public class FanMovementController : MovableObjectMovementController
    {
    }
}
