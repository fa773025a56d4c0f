/*
 * Plain data holders for the build screen. BuildData describes one slot, and BuildSaveData groups
 * the slot lists, the ability counters, a closed flag and a seed that are stored for that screen.
 */
using RensaNix.SyreTia.Data.Equip;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 建设界面数据定义
    /// </summary>
    public class BuildData
    {
        public int Id;
        /// <summary>
        /// 制造时Cell中物品位置（0-7）
        /// </summary>
        public int State;
        /// <summary>
        /// BuildCells里装备可能未建设(若建设要不就彻底添加到装备库，要不就没有Cell对应的装备)
        /// </summary>
        public ArchiveEquipmentData Equip;

        /// <summary>
        /// Id -1 and a null Equip mark a slot that holds nothing.
        /// </summary>
        public BuildData()
        {
            Id = -1;
            State = 0;
            Equip = null;
        }
    }

    /// <summary>
    /// 建设界面存储数据 
    /// </summary>
    public class BuildSaveData
    {
        public System.Collections.Generic.List<BuildData> BuildCells;
        public System.Collections.Generic.List<BuildData> Equips;
        public System.Collections.Generic.List<int> AbilityCounter;
        public bool BClosed;
        public int BuildSeed;
    }
}
