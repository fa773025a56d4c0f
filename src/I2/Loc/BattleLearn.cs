/*
 * Wraps the battle-tutorial terms under "CodeText/BattleLearn/" and "Data/BattleLearn/" as static
 * properties. Each getter performs a fresh lookup through ScriptLocalization.Get in the active
 * language.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
    public static class CodeText_BattleLearn
    {
        public static string Deck => ScriptLocalization.Get("CodeText/BattleLearn/Deck");

        /// <summary>
        /// The term string is the exact key sent to the lookup. Renaming the property leaves the
        /// key unchanged, but editing the string changes which entry is read.
        /// </summary>
        public static string tianfu => ScriptLocalization.Get("CodeText/BattleLearn/tianfu");

        public static string hujia => ScriptLocalization.Get("CodeText/BattleLearn/hujia");

        public static string Attack => ScriptLocalization.Get("CodeText/BattleLearn/Attack");

        public static string shoupai => ScriptLocalization.Get("CodeText/BattleLearn/shoupai");
    }

    public static class Data_BattleLearn
    {
        /// <summary>
        /// The term suffix follows the pattern BattleN_TipsM and matches the property name exactly.
        /// </summary>
        public static string Battle0_Tips0 => ScriptLocalization.Get("Data/BattleLearn/Battle0_Tips0");

        public static string Battle0_Tips1 => ScriptLocalization.Get("Data/BattleLearn/Battle0_Tips1");

        public static string Battle1_Tips0 => ScriptLocalization.Get("Data/BattleLearn/Battle1_Tips0");

        public static string Battle1_Tips1 => ScriptLocalization.Get("Data/BattleLearn/Battle1_Tips1");

        public static string Battle1_Tips2 => ScriptLocalization.Get("Data/BattleLearn/Battle1_Tips2");
    }
    }
}
