// Stand-in for MvvmCross: Count / ElementAt over a non-generic IEnumerable (e.g. ListView.ItemsSource).
using System;
using System.Collections;

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable items)
        {
            if (items is ICollection collection)
            {
                return collection.Count;
            }

            var count = 0;
            var enumerator = items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                count++;
            }
            return count;
        }

        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items is IList list)
            {
                return list[position];
            }

            var index = 0;
            foreach (var item in items)
            {
                if (index++ == position)
                {
                    return item;
                }
            }
            throw new ArgumentOutOfRangeException(nameof(position));
        }
    }
}
