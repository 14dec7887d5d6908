/*
 * Contract for objects that can make the player invisible.
 */
namespace Content.Scripts.Game.Items.Interfaces
{
    public interface IInvisible
    {
        void MakePlayerInvisible();
    }
}
