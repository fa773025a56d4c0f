/*
 * Maps each of the three dice loader types to its localized display name from the loader text
 * table, and returns null for any other enum value, so callers showing the result must handle
 * null.
 */
using I2.Loc;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Dice
{
    public static class DiceLoaderDesc
    {
        public static string GetDesc(DiceLoaderType type)
        {
            switch (type)
            {
                case DiceLoaderType.First:
                    return ScriptLocalization.Data_DiceLoader.DiceLoaderType_0;
                case DiceLoaderType.Second:
                    return ScriptLocalization.Data_DiceLoader.DiceLoaderType_1;
                case DiceLoaderType.Thrid:
                    return ScriptLocalization.Data_DiceLoader.DiceLoaderType_2;
            }

            return null;

        }
    }
}
