/*
 * An empty class: an instance carries no data beyond its type.
 */
namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon
{
    public class EndRocketShootingSignalMessage
    {
    }
}
