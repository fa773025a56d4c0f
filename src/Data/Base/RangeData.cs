/*
 * Serializable inclusive ranges for floats and ints that draw random values through ZzRandom and
 * log an error when Start is greater than End. The float range treats whole-number bounds as an
 * integer range and otherwise rounds the draw to two decimals. The int range can also map a value
 * to its relative position between Start and End.
 */
using System;
using System.Linq;
using Sirenix.OdinInspector;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Data.Base
{
    [Serializable]
    public class RangeFloat
    {
        [LabelWidth(75)]
        public float Start;

        [LabelWidth(75)]
        public float End;

        public float GetRandomValue()
        {
            // CheckValue only logs. The Min/Max pair below still lets a reversed range draw.
            CheckValue();
            float start = Mathf.Min(Start, End);
            float end = Mathf.Max(Start, End);
            // When both bounds are whole, e.g. 2 and 5, the int overload gets 2 and 6, with the
            // upper bound passed as end + 1.
            if (start % 1 == 0 && end % 1 == 0)
            {
                return ZzRandom.Range((int) start, (int) (end + 1));
            }
            var result = ZzRandom.Range(start, end);
            // Other ranges return the draw rounded to two decimals, e.g. 1.23456 becomes 1.23.
            return (float) Math.Round(result, 2);
        }
        
        
        public void CheckValue()
        {
            if (Start > End)
            {
                UnityEngine.Debug.LogError($"Range Float Error: {Start} - {End}");
            }
        }
    }

    [Serializable]
    public class RangeInt
    {
        [LabelWidth(75), ShowInInspector]
        public int Start;

        [LabelWidth(75), ShowInInspector]
        public int End;

        public int GetRandomValue()
        {
            CheckValue();
            // The upper bound is passed as End + 1, as in RangeFloat's whole-number case.
            return ZzRandom.Range(Start, End + 1);
        }

        public float GetPercent(int value)
        {
            // A zero-width range returns 0.5 rather than dividing by zero.
            if (Start == End)
            {
                return 0.5f;
            }
            // Distance from Start over the range width: with range 10 to 20, a value of 15 gives
            // 0.5. Because of Abs, 25 gives 1.5 and 5 also gives 0.5.
            return (float)Mathf.Abs(value - Start) / (float)Mathf.Abs(End - Start);
        }

        /// <summary>
        /// 检查设置
        /// </summary>
        public void CheckValue()
        {
            if (Start > End)
            {
                UnityEngine.Debug.LogError($"Range Int Error: {Start} - {End}");
            }
        }
    }
}
