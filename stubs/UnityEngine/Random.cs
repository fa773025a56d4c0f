// Stand-in for part of UnityEngine (Random), written from the game's use.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    // Global seeded generator (xorshift128). It starts from a fixed seed, so a run that never
    // calls InitState is still repeatable.
    public static class Random
    {
        private const int DefaultSeed = 0;

        // The whole generator state; saving and restoring it replays the same numbers.
        [Serializable]
        [JsonObject(MemberSerialization.Fields)]
        public struct State
        {
            private int s0;
            private int s1;
            private int s2;
            private int s3;

            internal State(uint a, uint b, uint c, uint d)
            {
                s0 = (int)a;
                s1 = (int)b;
                s2 = (int)c;
                s3 = (int)d;
            }

            internal uint A { get { return (uint)s0; } }
            internal uint B { get { return (uint)s1; } }
            internal uint C { get { return (uint)s2; } }
            internal uint D { get { return (uint)s3; } }
        }

        private static uint _s0, _s1, _s2, _s3;

        static Random()
        {
            InitState(DefaultSeed);
        }

        public static void InitState(int seed)
        {
            _s0 = (uint)seed;
            _s1 = _s0 * 1812433253u + 1u;
            _s2 = _s1 * 1812433253u + 1u;
            _s3 = _s2 * 1812433253u + 1u;
        }

        public static State state
        {
            get { return new State(_s0, _s1, _s2, _s3); }
            set
            {
                _s0 = value.A;
                _s1 = value.B;
                _s2 = value.C;
                _s3 = value.D;
                // An all-zero state would only ever give zeros.
                if ((_s0 | _s1 | _s2 | _s3) == 0) InitState(DefaultSeed);
            }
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

        // Uniform in [0, 1], both ends included.
        private static float NextFloat()
        {
            return (NextUInt() & 0x7FFFFFu) / 8388607f;
        }

        // Random float in [0, 1], both ends included.
        public static float value { get { return NextFloat(); } }

        // Integer in [minInclusive, maxExclusive). Equal bounds return minInclusive. When
        // maxExclusive is below minInclusive the range runs downwards: (maxExclusive, minInclusive].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                uint span = (uint)((long)maxExclusive - minInclusive);
                return (int)(minInclusive + (long)(NextUInt() % span));
            }
            if (minInclusive > maxExclusive)
            {
                uint span = (uint)((long)minInclusive - maxExclusive);
                return (int)(minInclusive - (long)(NextUInt() % span));
            }
            return minInclusive;
        }

        // Float in [minInclusive, maxInclusive], both ends included; reversed bounds work the same.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = NextFloat();
            return (1f - t) * minInclusive + t * maxInclusive;
        }

        // Uniform point inside the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = NextFloat() * 2f * Mathf.PI;
                float radius = (float)Math.Sqrt(NextFloat());
                return new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
            }
        }

        // Uniform point inside the sphere of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = NextFloat() * 2f * Mathf.PI;
                float ring = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
                float radius = (float)Math.Pow(NextFloat(), 1.0 / 3.0);
                return new Vector3(ring * (float)Math.Cos(angle) * radius,
                    ring * (float)Math.Sin(angle) * radius,
                    z * radius);
            }
        }
    }
}
