// Stand-in for UnityEngine.Time, written from the game's use: a fixed frame of 1/30 s times timeScale, so runs
// are deterministic (Stubs.Engine advances it one frame at a time).
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }
    }
}
