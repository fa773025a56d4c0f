using System.Collections.Generic;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Utility
{
    /// <summary>
    /// 随机工具
    /// Random picks for the rules. All of them draw from ZzRandom, the run's seeded generator,
    /// so a battle or a reward rebuilt from the same seed picks the same things in the same
    /// order.
    /// </summary>
    public static class RandomUtility
    {
        /// <summary>
        /// Largest value that a float holds exactly together with every integer below it (2^24).
        /// </summary>
        private const int MaxIntInFloat = 1 << 24;

        /// <summary>
        /// A fresh seed in [1, int.MaxValue), like the other seeds of a run, for rolls that are
        /// stored as a seed and replayed with ZzRandom.InitState.
        /// </summary>
        public static int RandomInt()
        {
            return ZzRandom.Range(1, int.MaxValue);
        }

        /// <summary>
        /// A fresh seed in [1, 2^24], small enough to go through a float and back unchanged, as
        /// when it is kept in an event's float parameters. Never -1, which those parameters use
        /// for "nothing".
        /// </summary>
        public static int RandomIntInFloat()
        {
            return ZzRandom.Range(1, MaxIntInFloat + 1);
        }

        /// <summary>
        /// 打乱
        /// A shuffled copy (Fisher-Yates); the list itself is left as it is, so read-only lists
        /// work too.
        /// </summary>
        public static List<T> Scramble<T>(this IReadOnlyList<T> list)
        {
            var result = new List<T>(list);
            for (int i = result.Count - 1; i > 0; i--)
            {
                int j = ZzRandom.Range(0, i + 1);
                T temp = result[i];
                result[i] = result[j];
                result[j] = temp;
            }
            return result;
        }

        /// <summary>
        /// 随机取若干个
        /// count different elements in random order, or all of them (shuffled) when the list has
        /// no more than count; none when count is 0 or less. The list itself is left as it is.
        /// </summary>
        public static List<T> RandomGetElements<T>(this IReadOnlyList<T> list, int count)
        {
            var pool = new List<T>(list);
            int take = count < pool.Count ? count : pool.Count;
            if (take < 0)
            {
                take = 0;
            }
            // Partial Fisher-Yates: slot i takes a random element from those not yet taken.
            for (int i = 0; i < take; i++)
            {
                int j = ZzRandom.Range(i, pool.Count);
                T temp = pool[i];
                pool[i] = pool[j];
                pool[j] = temp;
            }
            return pool.GetRange(0, take);
        }
    }
}
