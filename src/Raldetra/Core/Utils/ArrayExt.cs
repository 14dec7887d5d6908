/*
 * Array helpers for copying a slice and for returning a shuffled copy, either unseeded or seeded
 * for a repeatable order.
 */
using System;
using System.Linq;

namespace Raldetra.Core.Utils
{
    public static class ArrayExt
    {
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            var result = new T[length];
            // Array.Copy throws when index plus length runs past the end of data. A length of 0
            // gives an empty array.
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        public static T[] Shuffle<T>(this T[] array)
        {
            var rnd = new Random();
            return array.OrderBy(x => rnd.Next()).ToArray();
        }

        public static T[] Shuffle<T>(this T[] array, int seed)
        {
            // Sort keys come from a seeded generator, so the same seed and array give the same
            // order every time.
            var rnd = new Random(seed);
            return array.OrderBy(x => rnd.Next()).ToArray();
        }
    }
}
