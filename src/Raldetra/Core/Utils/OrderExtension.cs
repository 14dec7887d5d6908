/*
 * Comparison for sorting items ascending by IOrder.Order. For example, Order values 1 and 3 give
 * -1, so 1 sorts first.
 */
using Raldetra.Core.Interfaces;

namespace Raldetra.Core.Utils
{
    public static class OrderExtension
    {
        public static int Sorter<T>(T x, T y) where T:class 
        {
            if (x is IOrder xOrder && y is IOrder yOrder)
                return xOrder.Order.CompareTo(yOrder.Order);
            return 1;
        }
    }
}
