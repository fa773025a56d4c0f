// Stand-in for UnityEngine.Time, written from the game's use: a fixed frame of 1/30 s times timeScale, so runs
// are deterministic (Stubs.Engine advances it one frame at a time).
namespace UnityEngine
{
    public static class Time
    {
        internal static float unscaledFrameTime = 1f / 30f;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return time - Stubs.Engine.levelLoadTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }
    }
}
