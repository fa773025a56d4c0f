/*
 * Save payload holding a LayerCount list of integers; a new instance starts with an empty list,
 * not null.
 */
using System.Collections.Generic;

namespace RensaNix.SyreTia.GameFramework.LoadSave
{
    /// <summary>
    /// 保存游戏所用
    /// </summary>
    public class PlayerPassCounter
    {
        public List<int> LayerCount;
        public PlayerPassCounter()
        {
            LayerCount = new List<int>();
        }
    }
}
