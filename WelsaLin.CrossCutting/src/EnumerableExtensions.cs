using System;
using System.Collections.Generic;
using System.Linq;

namespace WelsaLin.CrossCutting
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Wraps the item in a one-element sequence (a null item gives a sequence holding null).
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// True when the sequence is null or has no elements.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        /// <summary>
        /// True when the sequence is not null and has at least one element.
        /// </summary>
        public static bool HasItems<T>(this IEnumerable<T> items)
        {
            return !items.IsNullOrEmpty();
        }

        /// <summary>
        /// Runs the action on each element, in order, enumerating the sequence once.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Position of the first element that matches the predicate, or -1 when none does.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// A sequence of clones of the elements; it is deferred, so each enumeration clones again.
        /// </summary>
        public static IEnumerable<T> Clone<T>(this IEnumerable<T> collection)
            where T : ICloneable
        {
            return collection.Select(item => (T)item.Clone());
        }
    }
}
