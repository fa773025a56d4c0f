/*
 * Gives battle tooltip texts as properties that each resolve "CodeText/BattleTips/<name>" through
 * ScriptLocalization.Get at the moment they are read. No value is stored, so a language change
 * shows up on the next read.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
    public static class CodeText_BattleTips
    {
        public static string Attack_Desc => ScriptLocalization.Get("CodeText/BattleTips/Attack_Desc");

        public static string Defense_Desc => ScriptLocalization.Get("CodeText/BattleTips/Defense_Desc");

        public static string Elite_Desc => ScriptLocalization.Get("CodeText/BattleTips/Elite_Desc");

        public static string Boss_Desc => ScriptLocalization.Get("CodeText/BattleTips/Boss_Desc");

        public static string Hp_Desc => ScriptLocalization.Get("CodeText/BattleTips/Hp_Desc");

        public static string Crit_Desc => ScriptLocalization.Get("CodeText/BattleTips/Crit_Desc");

        public static string TotalPoint_Desc => ScriptLocalization.Get("CodeText/BattleTips/TotalPoint_Desc");

        public static string CardDeck_Desc => ScriptLocalization.Get("CodeText/BattleTips/CardDeck_Desc");

        /// <summary>
        /// Close_CardDeck and Open_CardDeck are separate terms. A caller toggling between them
        /// reads one or the other, and neither is derived from the other.
        /// </summary>
        public static string Close_CardDeck => ScriptLocalization.Get("CodeText/BattleTips/Close_CardDeck");

        public static string Open_CardDeck => ScriptLocalization.Get("CodeText/BattleTips/Open_CardDeck");

        /// <summary>
        /// The key itself contains "LeveDesc", so this property only resolves if the localization
        /// source holds a term spelled the same way.
        /// </summary>
        public static string ActiveAbility_LeveDesc => ScriptLocalization.Get("CodeText/BattleTips/ActiveAbility_LeveDesc");

        /// <summary>
        /// As with the deck pair, Disable and Enable are two separate terms looked up
        /// independently.
        /// </summary>
        public static string Passive_OnOff_Disable => ScriptLocalization.Get("CodeText/BattleTips/Passive_OnOff_Disable");

        public static string Passive_OnOff_Enable => ScriptLocalization.Get("CodeText/BattleTips/Passive_OnOff_Enable");
    }
    }
}
