/*
 * Exposes the dice-ability description terms as static properties inside a partial nested class of
 * ScriptLocalization. Each property reads "Data/DiceAbility/DiceAbility_desc_<suffix>" through
 * ScriptLocalization.Get on every access, so the returned text always follows the current language
 * and nothing is held between reads. Data_DiceAbility is itself declared partial, so any other
 * partial declaration with the same name merges into this one class at compile time. Property
 * names and term suffixes match exactly, which keeps a term and its accessor easy to pair up when
 * editing.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
        public static partial class Data_DiceAbility
        {
            /// <summary>
            /// The suffix written after "desc_" in the term string is what the lookup uses. The
            /// property name only gives callers a compile-time handle to it.
            /// </summary>
            public static string DiceAbility_desc_0 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_0");

            public static string DiceAbility_desc_1 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1");

            public static string DiceAbility_desc_2 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_2");

            public static string DiceAbility_desc_3 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_3");

            /// <summary>
            /// The suffixes declared here skip some values, so a caller that computes a suffix
            /// cannot count on a matching property for every number. Such a caller should pass the
            /// assembled path to ScriptLocalization.Get directly.
            /// </summary>
            public static string DiceAbility_desc_5 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_5");

            public static string DiceAbility_desc_6 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_6");

            public static string DiceAbility_desc_7 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_7");

            public static string DiceAbility_desc_13 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_13");

            public static string DiceAbility_desc_14 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_14");

            public static string DiceAbility_desc_15 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_15");

            public static string DiceAbility_desc_16 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_16");

            public static string DiceAbility_desc_17 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_17");

            public static string DiceAbility_desc_18 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_18");

            public static string DiceAbility_desc_20 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_20");

            /// <summary>
            /// From here the suffixes run from 200 through 220 in steps of one. Each one is its own
            /// term, with no relation to the two-digit terms in the lookup.
            /// </summary>
            public static string DiceAbility_desc_200 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_200");

            public static string DiceAbility_desc_201 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_201");

            public static string DiceAbility_desc_202 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_202");

            public static string DiceAbility_desc_203 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_203");

            public static string DiceAbility_desc_204 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_204");

            public static string DiceAbility_desc_205 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_205");

            public static string DiceAbility_desc_206 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_206");

            public static string DiceAbility_desc_207 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_207");

            public static string DiceAbility_desc_208 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_208");

            public static string DiceAbility_desc_209 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_209");

            /// <summary>
            /// Suffixes are compared as whole strings by the lookup, so 210 and 21 are unrelated
            /// keys even though one reads as a prefix of the other.
            /// </summary>
            public static string DiceAbility_desc_210 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_210");

            public static string DiceAbility_desc_211 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_211");

            public static string DiceAbility_desc_212 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_212");

            public static string DiceAbility_desc_213 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_213");

            public static string DiceAbility_desc_214 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_214");

            public static string DiceAbility_desc_215 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_215");

            public static string DiceAbility_desc_216 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_216");

            public static string DiceAbility_desc_217 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_217");

            public static string DiceAbility_desc_218 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_218");

            public static string DiceAbility_desc_219 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_219");

            public static string DiceAbility_desc_220 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_220");

            /// <summary>
            /// Declared after the 200-range entries, yet still resolves its own term. Declaration
            /// order has no effect on any key.
            /// </summary>
            public static string DiceAbility_desc_21 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_21");

            public static string DiceAbility_desc_22 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_22");

            public static string DiceAbility_desc_23 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_23");

            public static string DiceAbility_desc_24 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_24");

            public static string DiceAbility_desc_25 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_25");

            public static string DiceAbility_desc_26 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_26");

            public static string DiceAbility_desc_27 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_27");

            public static string DiceAbility_desc_28 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_28");

            public static string DiceAbility_desc_29 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_29");

            public static string DiceAbility_desc_30 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_30");

            public static string DiceAbility_desc_31 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_31");

            public static string DiceAbility_desc_32 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_32");

            /// <summary>
            /// Every getter passes only the term, so the optional Get arguments take their
            /// defaults: right-to-left fixing enabled, no line-length limit, numbers left in order,
            /// parameters not applied. Any placeholder in the translated text comes back
            /// unreplaced, and callers must substitute it themselves.
            /// </summary>
            public static string DiceAbility_desc_33 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_33");

            public static string DiceAbility_desc_34 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_34");

            public static string DiceAbility_desc_35 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_35");

            public static string DiceAbility_desc_36 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_36");

            public static string DiceAbility_desc_37 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_37");

            public static string DiceAbility_desc_38 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_38");

            public static string DiceAbility_desc_39 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_39");

            public static string DiceAbility_desc_40 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_40");

            public static string DiceAbility_desc_41 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_41");

            public static string DiceAbility_desc_42 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_42");

            public static string DiceAbility_desc_43 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_43");

            public static string DiceAbility_desc_44 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_44");

            public static string DiceAbility_desc_45 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_45");

            public static string DiceAbility_desc_46 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_46");

            public static string DiceAbility_desc_47 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_47");

            public static string DiceAbility_desc_48 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_48");

            public static string DiceAbility_desc_49 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_49");

            public static string DiceAbility_desc_50 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_50");

            public static string DiceAbility_desc_51 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_51");

            public static string DiceAbility_desc_52 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_52");

            public static string DiceAbility_desc_53 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_53");

            public static string DiceAbility_desc_54 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_54");

            public static string DiceAbility_desc_55 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_55");

            /// <summary>
            /// Like every other property here, this one recomputes its text on each access. A
            /// caller that reads it inside a frequently repeated loop triggers a translation lookup
            /// each time and may prefer to keep the string in a local.
            /// </summary>
            public static string DiceAbility_desc_57 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_57");

            public static string DiceAbility_desc_58 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_58");

            public static string DiceAbility_desc_59 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_59");

            public static string DiceAbility_desc_60 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_60");

            public static string DiceAbility_desc_61 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_61");

            public static string DiceAbility_desc_62 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_62");

            public static string DiceAbility_desc_63 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_63");

            public static string DiceAbility_desc_64 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_64");

            public static string DiceAbility_desc_65 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_65");

            public static string DiceAbility_desc_66 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_66");

            public static string DiceAbility_desc_67 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_67");

            public static string DiceAbility_desc_68 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_68");

            public static string DiceAbility_desc_69 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_69");

            public static string DiceAbility_desc_70 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_70");

            public static string DiceAbility_desc_71 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_71");

            /// <summary>
            /// The suffixes from here on are four or five digits long. They are written out
            /// literally in the term, so each needs an exact counterpart in the localization
            /// source.
            /// </summary>
            public static string DiceAbility_desc_1003 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1003");

            public static string DiceAbility_desc_1015 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1015");

            public static string DiceAbility_desc_1016 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1016");

            /// <summary>
            /// This five-digit suffix sits between 1016 and 1025 in the listing. The lookup uses
            /// only the literal string, so the position is of no consequence.
            /// </summary>
            public static string DiceAbility_desc_10216 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_10216");

            public static string DiceAbility_desc_1025 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1025");

            public static string DiceAbility_desc_1026 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1026");

            public static string DiceAbility_desc_1044 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1044");

            /// <summary>
            /// Adding a description means adding both the term to the localization source and a
            /// property here whose string matches it character for character. A mismatch only
            /// surfaces when the property is read.
            /// </summary>
            public static string DiceAbility_desc_1068 => ScriptLocalization.Get("Data/DiceAbility/DiceAbility_desc_1068");
        }
    }
}
