/*
 * Base for inventory items whose Value lives in ReactiveValue, so every assignment through Value
 * reaches that property's subscribers.
 */
using UniRx;

namespace Modules.Core.Modules.Scripts.Model.Item
{
    public abstract class Item : IItem
    {
        public string Id { get; set; }
        public DoubleReactiveProperty ReactiveValue { get; } = new DoubleReactiveProperty();

        private double _value;

        public double Value
        {
            get => ReactiveValue.Value;
            set => ReactiveValue.Value = value;
        }

        public abstract bool IsEquipable { get; set; }
    }
}
