using System.Collections.Generic;

namespace RensaNix.SyreTia.Utility
{
    public static class ListExtension
    {
        /// <summary>
        /// Index of the first element equal to item, or -1 when there is none; read-only lists
        /// have no IndexOf of their own.
        /// </summary>
        public static int IndexOf<T>(this IReadOnlyList<T> list, T item)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < list.Count; i++)
            {
                if (comparer.Equals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
