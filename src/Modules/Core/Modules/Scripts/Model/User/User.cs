/*
 * Keeps the player's coin balance, item inventory and equipped items on top of a persisted
 * UserModel. Coins are mirrored into a reactive property, and equip changes are reported through
 * events. Items and equipped items are separate lists matched by Id: equipping adds the stored
 * inventory entry to the equipped list, and unequipping removes it by Id. AddItem, DecreaseItem,
 * IncAttemptsCount and coin changes call Save, while EquipItem and UnequipItem by themselves do
 * not.
 */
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
            get => base.Persistence;

            // Assigning new persisted data runs the model's AfterLoad hook first, then pushes the
            // loaded coin count into the reactive property so subscribers see the restored balance
            // without a Save.
            set
            {
                base.Persistence = value;
                Data.AfterLoad();
                m_coinsCountReactive.Value = Data.Coins;
            }
        }

        public double CoinsCount
        {
            get { return Data.Coins; }
            set
            {
                // An equal value is ignored, so setting the same balance neither notifies
                // subscribers nor saves.
                if (Data.Coins != value)
                {
                    Data.Coins = value;
                    m_coinsCountReactive.Value = value;
                    Save();
                }
            }
        }

        private readonly DoubleReactiveProperty m_coinsCountReactive = new DoubleReactiveProperty();
        public IReadOnlyReactiveProperty<double> CoinsCountReactive => m_coinsCountReactive;
        private void OnCoinsChanged(double val) => CoinsCount = val;

        private System.IDisposable m_coinsSubscriber;

        // Set while a window (the shop) is open over the game.
        public bool isInInterWindow { get; set; }


        public event Action<IItem> EventItemEquiped;
        public event Action<IItem> EventItemUnequiped;
        public event Action<IItem, IItem> EventEquipedItemChanged;

        public IItem GetItem<T>() where T : IItem
        {
            // Returns the first item whose runtime type is T or derives from it, in list order, or
            // null if none matches.
            return Data.Items.Find(i => i is T);
        }

        public IItem GetOrCreateItem<T>() where T : IItem, new()
        {
            var itm = GetItem<T>();

            if (itm == null)
            {
                // The new item is added with the default flags, so it is also equipped and
                // replaces any equipped item of exactly the same type.
                itm = new T();
                AddItem(itm);
            }

            return itm;
        }

        public IItem GetItem(string itemId)
        {
            return Data.Items.Find(i => i.Id == itemId);
        }

        public void AddItem<T>(T addItem, bool autoEquip = true, bool autoUnequip = true) where T : IItem
        {
            // An item whose Id is already stored is not added again, but the equip step still runs
            // for that Id.
            var item = Data.Items.Find(i => i.Id == addItem.Id);

            if (item == null)
                Data.Items.Add(addItem);

            if (autoEquip) EquipItem(addItem, autoUnequip);

            Save();
        }

        public void DecreaseItem<T>(T item) where T : IItem
        {
            if (IsEquippedItem(item))
            {
                UnequipItem(item);
            }
            // Removal uses the list's default equality for this instance, not the Id matching used
            // by the equip methods.
            Data.Items.Remove(item);

            Save();
        }

        public List<IItem> GetItems<T>() where T : IItem
        {
            return Data.Items.FindAll(i => i is T);
        }

        public bool IsEquippedItem(IItem item)
        {
            return Data.EquippedItems.Exists(ei => ei.Id == item.Id);
        }

        public IItem GetEquippedItem(Type type)
        {
            // Only an exact runtime type match counts here, unlike GetItem<T>, which also matches
            // subclasses.
            var item = Data.Items.Find(i => i.GetType() == type && IsEquippedItem(i));

            if (item is null)
            {
                return null;
            }

            return item;
        }

        public void UnequipItem(IItem item)
        {
            if (!IsEquippedItem(item)) return;

            // The stored instance with this Id, not necessarily the argument, is what the event
            // receives.
            var _item = Data.Items.FirstOrDefault(x => x.Id == item.Id);

            if (_item == null) return;

            Data.EquippedItems.RemoveAll(ei => ei.Id == _item.Id);
            EventItemUnequiped?.Invoke(_item);
        }

        public void UnequipItem(string itemId)
        {
            UnequipItem(GetItem(itemId));
        }

        /// <summary>
        /// Unlike the IItem overload, this defaults to keeping other equipped items of the same
        /// type.
        /// </summary>
        public void EquipItem(string itemId, bool unequipSameType = false)
        {
            EquipItem(GetItem(itemId), unequipSameType);
        }

        public void EquipItem(IItem item, bool unequipSameType = true)
        {
            if (IsEquippedItem(item)) return;

            // For example, equipping sword B while sword A of the same class is equipped first
            // unequips A, raising EventItemUnequiped, and then equips B.
            if (unequipSameType)
            {
                var equipped = GetEquippedItem(item.GetType());
                if (equipped != null) UnequipItem(equipped);
            }

            var _item = Data.Items.FirstOrDefault(x => x.Id == item.Id);

            // An item not in the inventory is not equipped, even if a same-type item was already
            // unequipped above.
            if (_item == null) return;

            Data.EquippedItems.Add(_item);
            EventItemEquiped?.Invoke(_item);
        }

        public void IncAttemptsCount()
        {
            Data.AttemptsCount++;
            Save();
        }
    }
}
