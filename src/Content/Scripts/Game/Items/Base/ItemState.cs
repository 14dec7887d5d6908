/*
 * Whether an item is empty or currently holds the player.
 */
namespace Content.Scripts.Game.Items.Base
{
    public enum ItemState
    {
        Empty,
        WithPlayer
    }
}
