/*
 * Holds class-name terms under "Data/Class/" as static properties, each re-resolved through
 * ScriptLocalization.Get on every read.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
        public static class Data_Class
        {
            /// <summary>
            /// Listed before Class_Name01, but each term string is complete on its own, so the
            /// order does not matter.
            /// </summary>
            public static string Class_Name02 => ScriptLocalization.Get("Data/Class/Class_Name02");

            public static string Class_Name01 => ScriptLocalization.Get("Data/Class/Class_Name01");

            public static string Class_Name03 => ScriptLocalization.Get("Data/Class/Class_Name03");

            public static string Class_Name04 => ScriptLocalization.Get("Data/Class/Class_Name04");
        }
    }
}
