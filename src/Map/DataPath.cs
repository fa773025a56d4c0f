/*
 * Static string paths to ScriptableObject data assets for map levels and data lists. Each asset
 * appears in two forms. One is the full project path with the .asset extension, which has no
 * suffix for maps and an LA suffix for lists. The other, with an L suffix, is relative to the
 * Resources folder and has no extension, which is the form Resources.Load expects.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 数据文件的资源路径
    /// </summary>
    public class DataPath
    {
        /// <summary>
        /// Full project paths to each map level data asset.
        /// </summary>
        public static readonly string MapLearn = @"Assets/Resources/ScripableObject/Map/MapLevelData_Learn.asset";
        public static readonly string Map0 = @"Assets/Resources/ScripableObject/Map/MapLevelData_0.asset";
        public static readonly string Map1 = @"Assets/Resources/ScripableObject/Map/MapLevelData_1.asset";
        public static readonly string Map2 = @"Assets/Resources/ScripableObject/Map/MapLevelData_2.asset";
        public static readonly string Map3 = @"Assets/Resources/ScripableObject/Map/MapLevelData_3.asset";
        public static readonly string Map4 = @"Assets/Resources/ScripableObject/Map/MapLevelData_4.asset";
        public static readonly string MapEndless = @"Assets/Resources/ScripableObject/Map/MapLevelData_Endless.asset";

        /// <summary>
        /// The same map assets, addressed relative to Resources without an extension.
        /// </summary>
        public static readonly string MapLearnL = @"ScripableObject/Map/MapLevelData_Learn";
        public static readonly string Map0L = @"ScripableObject/Map/MapLevelData_0";
        public static readonly string Map1L = @"ScripableObject/Map/MapLevelData_1";
        public static readonly string Map2L = @"ScripableObject/Map/MapLevelData_2";
        public static readonly string Map3L = @"ScripableObject/Map/MapLevelData_3";
        public static readonly string Map4L = @"ScripableObject/Map/MapLevelData_4";
        public static readonly string MapEndlessL = @"ScripableObject/Map/MapLevelData_Endless";

        /// <summary>
        /// Each data list below is given as an L/LA pair that points to one asset.
        /// </summary>
        public static readonly string ItemListL = @"ScripableObject/Item/ItemList";
        public static readonly string ItemListLA = @"Assets/Resources/ScripableObject/Item/ItemList.asset";

        public static readonly string MapTreeNumsListL = @"ScripableObject/MapTreeNums/MapTreeNumsList";
        public static readonly string MapTreeNumsListLA = @"Assets/Resources/ScripableObject/MapTreeNums/MapTreeNumsList.asset";

        public static readonly string MapItemListL = @"ScripableObject/MapPrefabToItem/MapItemList";
        public static readonly string MapItemListLA = @"Assets/Resources/ScripableObject/MapPrefabToItem/MapItemList.asset";

        public static readonly string SwitchInfoListL = @"ScripableObject/SwitchInfo/SwitchInfoList";
        public static readonly string SwitchInfoListLA = @"Assets/Resources/ScripableObject/SwitchInfo/SwitchInfoList.asset";

        public static readonly string MainEventListL = @"ScripableObject/MainEvent/MainEventList";
        public static readonly string MainEventListLA = @"Assets/Resources/ScripableObject/MainEvent/MainEventList.asset";

        public static readonly string RandomEventListL = @"ScripableObject/RandomEvent/RandomEventList";
        public static readonly string RandomEventListLA = @"Assets/Resources/ScripableObject/RandomEvent/RandomEventList.asset";

        public static readonly string EventDataListL = @"ScripableObject/EventData/EventDataList";
        public static readonly string EventDataListLA = @"Assets/Resources/ScripableObject/EventData/EventDataList.asset";
    }
}
