/*
 * Serializable drop entry for an item at a given level, with helpers that pack id and level into
 * one int and unpack it again.
 */
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    [System.Serializable]
    public class LevelItemDropData
    {
        public int Id;
        public int Level;
        public float Probability;

        public Vector2Int GetIdLevel()
        {
            return new Vector2Int(Id, Level);
        }

        /// <summary>
        /// Packs as Id * 10 + Level, so Id 12 at Level 3 gives 123. ParseIdLevelCombine gets back
        /// 12 and 3 only while Level is 0 to 9 and both values are non-negative.
        /// </summary>
        public int GetIdLevelCombine()
        {
            return Id * 10 + Level;
        }

        public static Vector2Int ParseIdLevelCombine(int num)
        {
            return new Vector2Int(num / 10, num % 10);
        }
    }
}
