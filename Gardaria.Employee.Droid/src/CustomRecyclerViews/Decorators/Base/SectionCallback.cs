/*
 * Treats Source as one flat list in which only header entries are of type T. IsSection tests a
 * single position, and SectionHeader walks back to the nearest T, so in ["A", x, y, "B"] position
 * 2 gives "A".
 */
using System.Collections;
using MvvmCross.Binding.Extensions;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base
{
    public class SectionCallback<T> : ISectionCallback<T>
    {
        public IEnumerable Source { get; set; }

        public bool IsSection(int position)
        {
            return Source.ElementAt(position) is T;
        }

        public T SectionHeader(int position)
        {
            var sec = default(T);
            for (var i = position; i >= 0; i--)
            {
                if (Source.ElementAt(i) is T)
                {
                    sec = (T)Source.ElementAt(i);
                    break;
                }
            }
            return sec;
        }
    }
}
