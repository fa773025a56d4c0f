using UnityEngine;

namespace RensaNix.SyreTia.Utility
{
    /// <summary>
    /// 局内随机数
    /// The run's own seeded generator, kept apart from the global UnityEngine.Random so that the
    /// board's map seed and the event and dice seeds do not disturb each other: it keeps its own
    /// Random.State and lends it to UnityEngine.Random for each draw. After InitState with a seed,
    /// the same calls give the same numbers, which is how events, dice, rewards and equipment are
    /// rebuilt from the seeds in the save. The int Range excludes its maximum, the float Range and
    /// Value include both ends, as in UnityEngine.Random.
    /// </summary>
    public static class ZzRandom
    {
        private static Random.State _state;

        static ZzRandom()
        {
            InitState(0);
        }

        /// <summary>
        /// Restarts the sequence from the seed; the global generator is left as it was.
        /// </summary>
        public static void InitState(int seed)
        {
            Random.State global = Random.state;
            Random.InitState(seed);
            _state = Random.state;
            Random.state = global;
        }

        /// <summary>
        /// Random float in [0, 1], both ends included.
        /// </summary>
        public static float Value
        {
            get { return Draw(() => Random.value); }
        }

        /// <summary>
        /// Integer in [min, max): Range(0, 3) gives 0, 1 or 2.
        /// </summary>
        public static int Range(int min, int max)
        {
            return Draw(() => Random.Range(min, max));
        }

        /// <summary>
        /// Float in [min, max], both ends included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return Draw(() => Random.Range(min, max));
        }

        private static T Draw<T>(System.Func<T> draw)
        {
            Random.State global = Random.state;
            Random.state = _state;
            T value = draw();
            _state = Random.state;
            Random.state = global;
            return value;
        }
    }
}
