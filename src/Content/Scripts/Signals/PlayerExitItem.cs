/*
 * Signal carrying an item's view and name when the player leaves that item.
 */
using Content.Scripts.Game.Items.Base;

namespace Content.Scripts.Signals
{
    public class PlayerExitItem
    {
        public BaseItemView ItemView;
        public string ItemName;
    }
}
