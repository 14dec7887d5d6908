/*
 * Signal carrying an item's view and name when the player enters that item.
 */
using Content.Scripts.Game.Items.Base;

namespace Content.Scripts.Signals
{
    public class PlayerEnterItem
    {
        public BaseItemView ItemView;
        public string ItemName;
    }
}
