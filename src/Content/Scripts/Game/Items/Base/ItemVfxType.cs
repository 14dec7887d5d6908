/*
 * Item effect kinds, with BreakItem as the only member.
 */
namespace Content.Scripts.Game.Items.Base
{
    public enum ItemVfxType
    {
        BreakItem
    }
}
