using System;
using System.Collections.Generic;
using System.Linq;
using Modules.Core.Modules.Scripts.Model.Common;
using Modules.Core.Modules.Scripts.Model.Item;
using UniRx;

namespace Modules.Core.Modules.Scripts.Model.User
{
    public class User : DataModel<UserModel>
    {
        public override object Persistence
        {
            get => null;

            set { }
        }

        public double CoinsCount
        {
            get { return Model.Coins; }
            set
            {
                if (Model.Coins != value)
                {
                    Model.Coins = value;
                    Save();
                }
            }
        }

        public IReadOnlyReactiveProperty<double> CoinsCountReactive { get; }
        private void OnCoinsChanged(double val) => CoinsCount = val;

        private System.IDisposable m_coinsSubscriber;


        public event Action<IItem> EventItemEquiped;
        public event Action<IItem> EventItemUnequiped;
        public event Action<IItem, IItem> EventEquipedItemChanged;

        public IItem GetItem<T>() where T : IItem
        {
            return Model.Items.Find(i => i is T);
        }

        public IItem GetOrCreateItem<T>() where T : IItem, new()
        {
            var itm = GetItem<T>();

            if (itm == null)
            {
                itm = new T();
                AddItem(itm);
            }

            return itm;
        }

        public IItem GetItem(string itemId)
        {
            return Model.Items.Find(i => i.Id == itemId);
        }

        public void AddItem<T>(T addItem, bool autoEquip = true, bool autoUnequip = true) where T : IItem
        {
            var item = Model.Items.Find(i => i.Id == addItem.Id);

            if (item == null)
                Model.Items.Add(addItem);

            if (autoEquip) EquipItem(addItem, autoUnequip);

            Save();
        }

        public void DecreaseItem<T>(T addItem) where T : IItem
        {
            if (IsEquippedItem(addItem))
            {
                UnequipItem(addItem);
            }
            Model.Items.Remove(addItem);

            Save();
        }

        public List<IItem> GetItems<T>() where T : IItem
        {
            return Model.Items.FindAll(i => i is T);
        }

        public bool IsEquippedItem(IItem item)
        {
            return Model.Equiped.Exists(ei => ei == item.Id);
        }

        public IItem GetEquippedItem(Type type)
        {
            var item = Model.Items.Find(i => i.Type == type && i.IsEquiped);

            if (item is null)
            {
                return null;
            }

            return item;
        }

        public void UnequipItem(IItem item)
        {
            if (!IsEquippedItem(item)) return;

            var _item = Model.Items.FirstOrDefault(x => x.Id == item.Id);

            if (_item == null) return;

            _item.IsEquiped = false;
            Model.Equiped.Remove(_item.Id);
            EventItemUnequiped?.Invoke(_item);
        }

        public void UnequipItem(string itemId)
        {
            UnequipItem(GetItem(itemId));
        }

        public void EquipItem(string itemId, bool unequipSameType = false)
        {
            EquipItem(GetItem(itemId), unequipSameType);
        }

        public void EquipItem(IItem item, bool unequipSameType = true)
        {
            if (IsEquippedItem(item)) return;

            if (unequipSameType)
            {
                var equipped = GetEquippedItem(item.Type);
                if (equipped != null) UnequipItem(equipped);
            }

            var _item = Model.Items.FirstOrDefault(x => x.Id == item.Id);

            if (_item == null) return;

            _item.IsEquiped = true;
            Model.Equiped.Add(_item.Id);
            EventItemEquiped?.Invoke(_item);
        }

        public void IncAttemptsCount()
        {
            Model.AttemptsCount++;
        }
    }
}
