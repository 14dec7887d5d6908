/*
 * Signal naming the item the player interacted with.
 */
namespace Content.Scripts.Signals
{
    public class PlayerInteractWithItem
    {
        public string ItemName;
    }
}
