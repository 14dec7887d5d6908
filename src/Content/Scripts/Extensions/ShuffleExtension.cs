/*
 * Shuffles a list in place with the Fisher–Yates method, drawing from one static System.Random
 * shared by all calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Content.Scripts.Extensions
{
    public static class ShuffleExtension
    {
        private static System.Random rng = new System.Random();

        public static void Shuffle<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // k runs from 0 to n inclusive, so an element may stay where it is.
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
