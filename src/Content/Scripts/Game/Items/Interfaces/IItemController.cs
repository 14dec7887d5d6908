/*
 * Contract for item controllers switched on and off through Activate and Deactivate.
 */
namespace Content.Scripts.Game.Items.Interfaces
{
    public interface IItemController
    {
        void Activate();

        void Deactivate();
    }
}
