using System;
using Content.Scripts.BaseCharacters;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Sound;
using Raldetra.Content.Character;
using Raldetra.GameCore.Content.CoreModules.RemoteConfigs;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Statue
{
    public class StatueView : BaseItemView, IObjectsPusher
    {
    }
}
