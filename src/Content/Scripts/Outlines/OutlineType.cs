/*
 * Outline categories for items, enemies and the player.
 */
namespace Content.Scripts.Outlines
{
    public enum OutlineType
    {
        Item,
        Enemy,
        Player
    }
}
