namespace RensaNix.SyreTia.Utility
{
    /// <summary>
    /// 局内随机数
    /// The run's own seeded generator (xorshift128), kept apart from UnityEngine.Random so that
    /// the board's map seed and the event and dice seeds do not disturb each other. After
    /// InitState with a seed, the same calls give the same numbers, which is how events, dice,
    /// rewards and equipment are rebuilt from the seeds in the save. It follows
    /// UnityEngine.Random: the int Range excludes its maximum, the float Range and Value include
    /// both ends.
    /// </summary>
    public static class ZzRandom
    {
        /// <summary>
        /// Seed used until the first InitState, so a run that never seeds is still repeatable.
        /// </summary>
        private const int DefaultSeed = 0;

        private static uint _s0, _s1, _s2, _s3;

        static ZzRandom()
        {
            InitState(DefaultSeed);
        }

        /// <summary>
        /// Restarts the sequence from the seed; the state words are spread from the seed the same
        /// way UnityEngine.Random does it, so no seed (0 included) gives an all-zero state.
        /// </summary>
        public static void InitState(int seed)
        {
            _s0 = (uint)seed;
            _s1 = _s0 * 1812433253u + 1u;
            _s2 = _s1 * 1812433253u + 1u;
            _s3 = _s2 * 1812433253u + 1u;
        }

        /// <summary>
        /// Random float in [0, 1], both ends included.
        /// </summary>
        public static float Value
        {
            get { return NextFloat(); }
        }

        /// <summary>
        /// Integer in [min, max): Range(0, 3) gives 0, 1 or 2. Equal bounds return min. When max is
        /// below min the range runs downwards, (max, min], as in UnityEngine.Random.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                uint span = (uint)((long)max - min);
                return (int)(min + (long)(NextUInt() % span));
            }
            if (min > max)
            {
                uint span = (uint)((long)min - max);
                return (int)(min - (long)(NextUInt() % span));
            }
            return min;
        }

        /// <summary>
        /// Float in [min, max], both ends included; reversed bounds work the same way.
        /// </summary>
        public static float Range(float min, float max)
        {
            float t = NextFloat();
            return (1f - t) * min + t * max;
        }

        private static uint NextUInt()
        {
            uint t = _s0 ^ (_s0 << 11);
            _s0 = _s1;
            _s1 = _s2;
            _s2 = _s3;
            _s3 = _s3 ^ (_s3 >> 19) ^ t ^ (t >> 8);
            return _s3;
        }

        // 23 random bits over 2^23 - 1, so both 0 and 1 can come out.
        private static float NextFloat()
        {
            return (NextUInt() & 0x7FFFFFu) / 8388607f;
        }
    }
}
