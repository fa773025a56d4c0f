namespace I2.Loc {
    public static partial class ScriptLocalization {
        public static partial class Data_DiceAbility {
            // Data/DiceAbility/DiceAbility_desc_72
            public static string DiceAbility_desc_72 => ScriptLocalization.Get ("Data/DiceAbility/DiceAbility_desc_72", true, 0, true, false, null, null);
            // Data/DiceAbility/DiceAbility_desc_73
            public static string DiceAbility_desc_73 => ScriptLocalization.Get ("Data/DiceAbility/DiceAbility_desc_73", true, 0, true, false, null, null);
            // Data/DiceAbility/DiceAbility_desc_74
            public static string DiceAbility_desc_74 => ScriptLocalization.Get ("Data/DiceAbility/DiceAbility_desc_74", true, 0, true, false, null, null);
            // Data/DiceAbility/DiceAbility_desc_75
            public static string DiceAbility_desc_75 => ScriptLocalization.Get ("Data/DiceAbility/DiceAbility_desc_75", true, 0, true, false, null, null);
            // Data/DiceAbility/DiceAbility_desc_8
            public static string DiceAbility_desc_8 => ScriptLocalization.Get ("Data/DiceAbility/DiceAbility_desc_8", true, 0, true, false, null, null);
            // Data/DiceAbility/DiceAbility_desc_9
            public static string DiceAbility_desc_9 => ScriptLocalization.Get ("Data/DiceAbility/DiceAbility_desc_9", true, 0, true, false, null, null);
        }
    }
}
