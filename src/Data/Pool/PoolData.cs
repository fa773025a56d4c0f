/*
 * Defines three serializable pools, each pairing an id with a list of entries: plain item drops,
 * weighted items or level-based drops. The first two draw their lists as inspector tables, and the
 * third as an expanded list.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Data.Base;
using Sirenix.OdinInspector;

namespace RensaNix.SyreTia.Data.Pool
{
    [System.Serializable]
    public class BaseItemPoolData
    {
        public int Id;
        
        [TableList]
        public List<ItemDropData> Pool;
    }
    
    [System.Serializable]
    public class ItemWeightPoolData
    {
        public int Id;
        
        [TableList]
        public List<ItemWeightData> Pool;
    }
    
    [System.Serializable]
    public class LevelItemPoolData
    {
        public int Id;

        [Sirenix.OdinInspector.ListDrawerSettings(Expanded = true)]
        public List<LevelItemDropData> Pool;
    }
}
