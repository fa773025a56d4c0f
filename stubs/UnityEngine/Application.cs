// Stand-in for UnityEngine.Application, Screen, Resolution, QualitySettings and SystemLanguage, written from the
// game's use. persistentDataPath is the folder that the player takes as --data (Stubs.Engine.PersistentDataPath).
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Stubs.Engine.PersistentDataPath; }
        }

        /// <summary>The build output folder: Resources and StreamingAssets are copied beside it.</summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            // Always English in this stub, unlike Unity, which reports the language of the device
            // it runs on.
            get { return SystemLanguage.English; }
        }

        public static void Quit()
        {
            // Only raises a flag here, while Unity's Quit closes a built player itself.
            Stubs.Engine.QuitRequested = true;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return $"{width} x {height} @ {refreshRate}Hz";
        }
    }

    public static class Screen
    {
        private static int _width = 1920;
        private static int _height = 1080;

        public static int width
        {
            get { return _width; }
        }

        public static int height
        {
            get { return _height; }
        }

        public static bool fullScreen { get; set; } = true;

        /// <summary>The display's own resolution, which SetResolution does not change.</summary>
        public static Resolution currentResolution
        {
            // Fixed values in this stub, while Unity reads them from the display.
            get { return new Resolution {width = 1920, height = 1080, refreshRate = 60}; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            _width = width;
            _height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
