/*
 * Exposes localized ability texts as static string properties, grouped under nested classes of the
 * partial ScriptLocalization class. Every property is expression-bodied, so each read calls
 * ScriptLocalization.Get with a fixed term path and passes back whatever LocalizationManager
 * returns for the current language. Nothing is cached, so reading a property again after a
 * language switch yields the new translation. The nested class name mirrors the first two path
 * segments, and the property name mirrors the last one.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
    /// <summary>
    /// The key prefix "CodeText/Ability/" matches this class name with the underscore turned into a
    /// slash. Adding a property means writing that full prefix by hand, because nothing builds it
    /// from the class name.
    /// </summary>
    public static class CodeText_Ability
    {
        public static string Ability_Equip_Compare => ScriptLocalization.Get("CodeText/Ability/Ability_Equip_Compare");

        public static string Ability_Recorded_Compare => ScriptLocalization.Get("CodeText/Ability/Ability_Recorded_Compare");

        public static string DiceAttachNum_Desc => ScriptLocalization.Get("CodeText/Ability/DiceAttachNum_Desc");
    }

    /// <summary>
    /// Properties come in Description/LevelUpDesc pairs sharing a numeric suffix. Each one is an
    /// independent lookup, so their declaration order does not affect any key.
    /// </summary>
    public static class Data_ActiveAbility
    {
        public static string ActiveAbility_Description_1 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_1");

        public static string ActiveAbility_LevelUpDesc_1 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_1");

        public static string ActiveAbility_Description_2 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_2");

        public static string ActiveAbility_LevelUpDesc_2 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_2");

        public static string ActiveAbility_Description_3 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_3");

        public static string ActiveAbility_LevelUpDesc_3 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_3");

        public static string ActiveAbility_Description_4 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_4");

        public static string ActiveAbility_LevelUpDesc_4 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_4");

        public static string ActiveAbility_Description_5 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_5");

        public static string ActiveAbility_LevelUpDesc_5 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_5");

        public static string ActiveAbility_Description_6 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_6");

        public static string ActiveAbility_LevelUpDesc_6 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_6");

        public static string ActiveAbility_LevelUpDesc_7 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_7");

        public static string ActiveAbility_Description_8 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_8");

        public static string ActiveAbility_LevelUpDesc_8 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_LevelUpDesc_8");

        /// <summary>
        /// Declared after the _8 pair, but the term string alone picks the translation, so this
        /// still reads the _7 description.
        /// </summary>
        public static string ActiveAbility_Description_7 => ScriptLocalization.Get("Data/ActiveAbility/ActiveAbility_Description_7");
    }
    }
}
