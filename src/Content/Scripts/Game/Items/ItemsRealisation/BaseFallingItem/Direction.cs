/*
 * Four axis directions in the falling-item namespace: right, left, up and down.
 */
namespace Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem
{
    public enum Direction
    {
        Right,
        Left,
        Up,
        Down
    }
}
