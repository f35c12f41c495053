/*
 * Summary of one laid-out row of the flow: its item count, the summed width of its items, the
 * tallest item's height and that item's index. The index is -1 before any item is added.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    public class Line
    {
        public static Line EMPTY_LINE = new Line();

        public int itemCount;

        public int totalWidth;

        public int maxHeight;

        public int maxHeightIndex;

        public Line()
        {
            itemCount = 0;
            totalWidth = 0;
            maxHeight = 0;
            maxHeightIndex = -1;
        }

        public Line clone()
        {
            Line l = new Line();
            l.itemCount = itemCount;
            l.totalWidth = totalWidth;
            l.maxHeight = maxHeight;
            l.maxHeightIndex = maxHeightIndex;
            return l;
        }

        /// <summary>
        /// Named equals rather than Equals, so it does not override object.Equals. Collections and
        /// == still compare references, and only direct callers get this field-by-field comparison.
        /// </summary>
        public virtual bool equals(object o)
        {
            if (this == o) return true;
            if (o == null || GetType() != o.GetType()) return false;
            Line line = (Line)o;
            if (itemCount != line.itemCount) return false;
            if (totalWidth != line.totalWidth) return false;
            if (maxHeight != line.maxHeight) return false;
            return maxHeightIndex == line.maxHeightIndex;
        }

        /// <summary>
        /// Combines the four fields with a multiplier of 31. Like equals, it is not an override,
        /// here of GetHashCode.
        /// </summary>
        public virtual int HashCode()
        {
            int result = itemCount;
            result = 31 * result + totalWidth;
            result = 31 * result + maxHeight;
            result = 31 * result + maxHeightIndex;
            return result;
        }

        public virtual string toString()
        {
            return "Line{itemCount=" + itemCount + ", totalWidth=" + totalWidth + ", maxHeight=" + maxHeight + ", maxHeightIndex=" + maxHeightIndex + '}';
        }
    }
}
