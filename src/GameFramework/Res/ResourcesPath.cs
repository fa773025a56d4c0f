/* 
 * file: ResourcesPath.cs
 * utf-8
 * 
 * 本文件内定义了各种数据路径的string值，在ResourcesManager中使用.
 */

using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.GameFramework.Res
{
    /// ResourcesPath集合了游戏中所有Resources类型资源的路径string值，
    /// 包括Data下的数据，Map下动态资源.
    public class ResourcesPath
    {
        /// <summary>
        /// Folder inside a Resources directory; each data constant below is this prefix plus an
        /// asset name, given without extension as Resources.Load expects.
        /// </summary>
        private const string _DataPath = "Data/";     
        /// <summary>
        /// All members are const, so they are reached through the type name with no instance of
        /// ResourcesPath.
        /// </summary>
        public const string PassiveAbilityData = _DataPath + "PassiveAbilityDataContainer";
        public const string DiceAbilityData = _DataPath + "DiceAbilityDataContainer";
        public const string EquipmentData = _DataPath + "EquipmentDataContainer";
        public const string ItemData = _DataPath + "ItemData";
        public const string RewardData = _DataPath + "RewardDataContainer";
        public const string RewardPoolData = _DataPath + "RewardPoolData";
        public const string BuffData = _DataPath + "BuffData";
        public const string ClassData = _DataPath + "ClassDataContainer";
        public const string VocabularyData = _DataPath + "VocabularyData";
        public const string ActiveAbilityData = _DataPath + "ActiveAbilityDataContainer";
        public const string EquipmentPoolData = _DataPath + "EquipmentPoolData";
        public const string EasyMonsterData = _DataPath + "EasyMonsterDataContainer";
        public const string HardMonsterData = _DataPath + "HardMonsterDataContainer";
        public const string EndlessMonsterData = _DataPath + "EndlessMonsterDataContainer";
        public const string PropData = _DataPath + "PropPoolData";

        // 非数据类型
        public const string BattleLearnData = _DataPath + "BattleLearnDataContainer";

        /// <summary>
        /// Unlike the others, this is a bare folder prefix ending in a slash, so an asset name is
        /// appended to it rather than used as is.
        /// </summary>
        public const string AIAssetPath = "AI/";

        public const string InfiniteFormulaData = _DataPath + "InfiniteFormula";
    }
}
