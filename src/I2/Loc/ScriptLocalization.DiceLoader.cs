/*
 * Exposes three localized strings as read-only properties; each read calls ScriptLocalization.Get
 * with the term path and no value is cached.
 */
namespace I2.Loc {
    public static partial class ScriptLocalization {
        /// <summary>
        /// Not marked partial, so every member of this nested class must be declared here.
        /// </summary>
        public static class Data_DiceLoader {
            // Data/DiceLoader/DiceLoaderType_0
            public static string DiceLoaderType_0 => ScriptLocalization.Get ("Data/DiceLoader/DiceLoaderType_0", true, 0, true, false, null, null);
            // Data/DiceLoader/DiceLoaderType_1
            public static string DiceLoaderType_1 => ScriptLocalization.Get ("Data/DiceLoader/DiceLoaderType_1", true, 0, true, false, null, null);
            // Data/DiceLoader/DiceLoaderType_2
            public static string DiceLoaderType_2 => ScriptLocalization.Get ("Data/DiceLoader/DiceLoaderType_2", true, 0, true, false, null, null);
        }
    }
}
