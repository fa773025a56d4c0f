/*
 * Defines the map item table asset and its rows, each with a name, a duration, a list of item ids
 * and localized descriptions.
 */
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Attributes;

namespace RensaNix.SyreTia.Data.MapItem
{
    [CreateAssetMenu(menuName = "DataBase/MapItem")]
    public class MapItemList : ScriptableObjectP
    {
        public List<MapItemData> Datas;
        /// <summary>
        /// Orders rows by name using string.CompareTo.
        /// </summary>
        private int SortByItemDataId(MapItemData item1, MapItemData item2)
        {
            return item1.name.CompareTo(item2.name);
        }
    }

    [System.Serializable]
    public class MapItemData
    {
        public string name;
        public float duration;
        public List<int> itemList;
        [ShowLocalization]
        public List<I2.Loc.LocalizedString> desc;
    }
}
