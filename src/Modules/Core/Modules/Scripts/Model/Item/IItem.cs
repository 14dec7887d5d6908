/*
 * Declares an item with an id, a numeric value, a reactive double property and an equipable flag.
 */
using UniRx;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Model.Item
{
    public interface IItem
    {
        DoubleReactiveProperty ReactiveValue { get; }
        string Id { get; set; }
        double Value { get; set; }
        bool IsEquipable { get; }
    }
}
