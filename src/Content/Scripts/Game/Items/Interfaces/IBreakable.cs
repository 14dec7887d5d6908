/*
 * Contract for objects that break through a single Break call.
 */
namespace Content.Scripts.Game.Items.Interfaces
{
    public interface IBreakable
    {
        void Break();
    }
}
