/*
 * Orders of the startup waiters that have no order of their own: they run after the consent and
 * tracking waiters (order 0), whose answers they may need.
 */
namespace Modules.Core.Scripts.Waiters
{
    public static class WaiterType
    {
        public const int IpApiWaiter = 10;
    }
}
