using System.Collections.Generic;
using System.Globalization;

namespace RensaNix.SyreTia.Battle.Utility
{
    /// <summary>
    /// 调试输出
    /// Lists as one line for the debug log, e.g. "[1, 2, 3]".
    /// </summary>
    public static class ArrayUtility
    {
        /// <summary>
        /// Each element through its ToString; a null element shows as "null".
        /// </summary>
        public static string Print<T>(this List<T> list)
        {
            return "[" + string.Join(", ", list.ConvertAll(item => item == null ? "null" : item.ToString())) + "]";
        }

        public static string PrintInt(this List<int> list)
        {
            return "[" + string.Join(", ", list.ConvertAll(item => item.ToString(CultureInfo.InvariantCulture))) + "]";
        }

        /// <summary>
        /// Floats in the shortest form that reads back the same, with a '.' whatever the culture.
        /// </summary>
        public static string PrintFloat(this List<float> list)
        {
            return "[" + string.Join(", ", list.ConvertAll(item => item.ToString(CultureInfo.InvariantCulture))) + "]";
        }
    }
}
