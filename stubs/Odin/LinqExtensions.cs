// Stand-in for Odin's Sirenix.Utilities.LinqExtensions, written from the game's use: ForEach on sequences that
// have none of their own (arrays, query results, ObservableCollection).
using System;
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    public static class LinqExtensions
    {
        /// <summary>Runs the action on each element in order and returns the sequence.</summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
            return source;
        }
    }
}
