/*
 * Static helper declaring a Lerp over two doubles with a float weight.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Extensions
{
    public static class MathExtension
    {
        public static double Lerp(double a, double b, float t)
        {
            return default;
        }
    }
}
