/*
 * Maps buff text terms of the form "Data/Buff/Buff_<n>" to static properties. Each getter forwards
 * to ScriptLocalization.Get with default options, so right-to-left fixing is on and parameters are
 * not applied. Every read is a new lookup in the current language.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
    /// <summary>
    /// The numeric suffixes do not run in an unbroken sequence. Code that builds a term from a
    /// number should call Get with the full path rather than expect a property for every value.
    /// </summary>
    public static class Data_Buff
    {
        public static string Buff_0 => ScriptLocalization.Get("Data/Buff/Buff_0");

        public static string Buff_1 => ScriptLocalization.Get("Data/Buff/Buff_1");

        /// <summary>
        /// Listing order follows the numeric suffix, but each property's term is written out in
        /// full, so reordering the lines changes nothing.
        /// </summary>
        public static string Buff_5 => ScriptLocalization.Get("Data/Buff/Buff_5");

        public static string Buff_6 => ScriptLocalization.Get("Data/Buff/Buff_6");

        public static string Buff_7 => ScriptLocalization.Get("Data/Buff/Buff_7");

        public static string Buff_8 => ScriptLocalization.Get("Data/Buff/Buff_8");

        public static string Buff_9 => ScriptLocalization.Get("Data/Buff/Buff_9");

        public static string Buff_10 => ScriptLocalization.Get("Data/Buff/Buff_10");

        public static string Buff_14 => ScriptLocalization.Get("Data/Buff/Buff_14");

        public static string Buff_15 => ScriptLocalization.Get("Data/Buff/Buff_15");

        public static string Buff_16 => ScriptLocalization.Get("Data/Buff/Buff_16");

        public static string Buff_17 => ScriptLocalization.Get("Data/Buff/Buff_17");

        public static string Buff_18 => ScriptLocalization.Get("Data/Buff/Buff_18");

        public static string Buff_19 => ScriptLocalization.Get("Data/Buff/Buff_19");

        public static string Buff_20 => ScriptLocalization.Get("Data/Buff/Buff_20");

        public static string Buff_21 => ScriptLocalization.Get("Data/Buff/Buff_21");

        public static string Buff_22 => ScriptLocalization.Get("Data/Buff/Buff_22");

        public static string Buff_23 => ScriptLocalization.Get("Data/Buff/Buff_23");
    }
    }
}
