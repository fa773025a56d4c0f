/*
 * Defines the map tree table asset, whose rows pair an Id with parallel lists of names and tree
 * counts, plus a single name and count record.
 */
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Data.MapTree
{
    [CreateAssetMenu(menuName = "DataBase/MapTreeNums")]
    public class MapTreeNumsList : ScriptableObjectP
    {
        public List<MapTreeNums> Datas;

        private int SortByItemDataId(MapTreeNums item1, MapTreeNums item2)
        {
            return item1.Id.CompareTo(item2.Id);
        }
    }
    [System.Serializable]
    public class MapImage
    {
        public string Name;
        public int TreeNum;
    }
    [System.Serializable]
    public class MapTreeNums
    {
        public int Id;
        public List<string> Names;
        public List<int> TreeNumList;
    }
}
