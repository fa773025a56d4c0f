using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
            var builder = new StringBuilder("[");
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(list[i] == null ? "null" : list[i].ToString());
            }
            return builder.Append(']').ToString();
        }

        public static string PrintInt(this List<int> list)
        {
            var builder = new StringBuilder("[");
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(list[i].ToString(CultureInfo.InvariantCulture));
            }
            return builder.Append(']').ToString();
        }

        /// <summary>
        /// Floats in the shortest form that reads back the same, with a '.' whatever the culture.
        /// </summary>
        public static string PrintFloat(this List<float> list)
        {
            var builder = new StringBuilder("[");
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(list[i].ToString(CultureInfo.InvariantCulture));
            }
            return builder.Append(']').ToString();
        }
    }
}
