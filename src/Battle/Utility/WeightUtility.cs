using System.Collections.Generic;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Utility
{
    /// <summary>
    /// 权重工具
    /// Weighted picks: an entry's chance is its weight over the sum of the weights still in the
    /// draw. Draws come from ZzRandom, the run's seeded generator.
    /// </summary>
    public static class WeightUtility
    {
        /// <summary>
        /// Picks count different indexes of weights, one draw at a time without putting the picked
        /// one back: with weights {3, 1, 6} the first pick is index 0 with chance 3/10, and if it
        /// was index 2 the next one is index 0 with chance 3/4. A weight of 0 or less is never
        /// picked, so fewer than count come back when fewer entries can be picked. The indexes
        /// are in the order they were drawn.
        /// </summary>
        public static List<int> RandomGetIndices(List<int> weights, int count)
        {
            var result = new List<int>();
            var candidates = new List<int>();
            // Summed in int, so the weights of one pool must add up to no more than int.MaxValue.
            int total = 0;
            for (int i = 0; i < weights.Count; i++)
            {
                if (weights[i] > 0)
                {
                    candidates.Add(i);
                    total += weights[i];
                }
            }

            while (result.Count < count && candidates.Count > 0)
            {
                // The int draw excludes its maximum, so roll is in [0, total) and each candidate
                // owns a slice as wide as its weight.
                int roll = ZzRandom.Range(0, total);
                int picked = candidates.Count - 1;
                for (int c = 0; c < candidates.Count; c++)
                {
                    int weight = weights[candidates[c]];
                    if (roll < weight)
                    {
                        picked = c;
                        break;
                    }
                    roll -= weight;
                }

                int index = candidates[picked];
                result.Add(index);
                total -= weights[index];
                candidates.RemoveAt(picked);
            }
            return result;
        }
    }
}
