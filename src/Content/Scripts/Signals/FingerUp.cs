/*
 * An empty class: an instance carries no data beyond its type.
 */
namespace Content.Scripts.Signals
{
    public class FingerUp
    {
    }
}
