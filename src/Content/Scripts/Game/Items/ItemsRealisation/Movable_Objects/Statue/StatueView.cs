/*
 * Statue view declares no members of its own. It inherits BaseItemView behaviour and is marked as
 * an IObjectsPusher.
 */
using System;
using Content.Scripts.BaseCharacters;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.Interfaces;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Statue
{
    public class StatueView : BaseItemView, IObjectsPusher
    {
    }
}
