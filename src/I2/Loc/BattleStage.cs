/*
 * Provides the battle-phase labels as live lookups under "CodeText/BattleStage/". Each access
 * calls ScriptLocalization.Get, so the text follows whichever language is active when it is read.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
    public static class CodeText_BattleStage
    {
        /// <summary>
        /// Only the term strings decide what is shown. Declaration order here plays no part in any
        /// lookup.
        /// </summary>
        public static string BattleStage_TurnEnd => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_TurnEnd");

        public static string BattleStage_MonsterTurn => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_MonsterTurn");

        public static string BattleStage_TakeAction => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_TakeAction");

        public static string BattleStage_Duel => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_Duel");

        public static string BattleStage_AfterDuel => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_AfterDuel");

        public static string BattleStage_BeforeComparePoint => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_BeforeComparePoint");

        public static string BattleStage_ComparePoint => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_ComparePoint");

        public static string BattleStage_AfterComparePoint => ScriptLocalization.Get("CodeText/BattleStage/BattleStage_AfterComparePoint");
    }
    }
}
