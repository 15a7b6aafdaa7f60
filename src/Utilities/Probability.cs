/*
 * Picks one sequence element at random, weighted by weightFunc, in a single pass.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Utilities
{
    public static class Probability
    {
        public static T Random<T>(this IEnumerable<T> enumerable, Func<T, int> weightFunc)
        {
            int total = 0;
            T result = default(T);
            foreach (T unit in enumerable)
            {
                int weight = weightFunc(unit);
                int rand = UnityEngine.Random.Range(0, total + weight);
                // Replaces the pick with chance weight/(total+weight); weights 1 then 3 keep the
                // second 3 times in 4.
                if (rand >= total)
                    result = unit;
                total += weight;
            }
            return result;
        }
    }
}
