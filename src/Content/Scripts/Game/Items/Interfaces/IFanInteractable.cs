/*
 * Contract for objects that fans act on, adding and removing one fan controller at a time.
 */
using Content.Scripts.Game.Items.ItemsRealisation.Fan;

namespace Content.Scripts.Game.Items.Interfaces
{
    public interface IFanInteractable
    {
        void AddFan(FanController fanController);

        void RemoveFan(FanController fanController);
    }
}
