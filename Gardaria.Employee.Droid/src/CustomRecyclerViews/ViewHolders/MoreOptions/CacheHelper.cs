/*
 * Caches the measured size of each item of a flow layout and groups the items into lines that fit
 * a content width; when itemPerLine is positive, each line also holds at most that many items.
 * sizeMap keeps one Point per item (X is width, Y is height, null when unknown). lineMap keeps the
 * lines built from the start of sizeMap up to the first unknown size. Each public change drops the
 * lines from the affected item onward, edits sizeMap, then rebuilds the dropped lines. Nothing
 * happens while the content width is zero or negative.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.Graphics;

    public class CacheHelper
    {
        /// <summary>
        /// Returned by lookups that find no line. ElementAtOrDefault with this index yields null,
        /// which containingLine relies on.
        /// </summary>
        public static int NOT_FOUND = -1;

        private int itemPerLine;
        private int _contentAreaWidth;

        private List<Point> sizeMap;
        private List<Line> lineMap;

        /// <summary>
        /// While true, invalidateLineMapAfter and refreshLineMap do nothing. Several edits to
        /// sizeMap then cost a single full rebuild in endBatchSetting.
        /// </summary>
        private bool batchSetting = false;

        public CacheHelper(int itemsPerLine, int contentAreaWidth)
        {
            itemPerLine = itemsPerLine;
            _contentAreaWidth = contentAreaWidth;
            sizeMap = new List<Point>();
            lineMap = new List<Line>();
        }

        /// <summary>
        /// Inserts the given sizes at startIndex, shifting later items up. startIndex may not
        /// exceed the item count, because List.Insert throws beyond it.
        /// </summary>
        public void add(int startIndex, params Point[] sizes)
        {
            if (!valid())
            {
                return;
            }

            invalidateLineMapAfter(startIndex);
            makeSpace(startIndex, sizes.Length);
            int i = startIndex;
            foreach (Point size in sizes)
            {
                sizeMap[i++] = size;
            }
            refreshLineMap();
        }

        /// <summary>
        /// Inserts count unknown (null) sizes. Line building stops at the first null, so the lines
        /// end before startIndex until those sizes are set.
        /// </summary>
        public void add(int startIndex, int count)
        {
            if (!valid())
            {
                return;
            }
            invalidateLineMapAfter(startIndex);
            makeSpace(startIndex, count);
            refreshLineMap();
        }

        /// <summary>
        /// Marks sizes unknown without removing the items. A range running past the end is clamped:
        /// with 5 items, index 3 and count 4 clear only items 3 and 4.
        /// </summary>
        public void invalidSizes(int index, int count)
        {
            if (!valid())
            {
                return;
            }
            invalidateLineMapAfter(index);
            int actualCount = ActualCount(index, count);
            for (int i = 0; i < actualCount; i++)
            {
                sizeMap[index + i] = null;
            }
            refreshLineMap();
        }

        public void remove(int index, int count)
        {
            if (!valid())
            {
                return;
            }
            invalidateLineMapAfter(index);
            int actualCount = ActualCount(index, count);
            for (int i = 0; i < actualCount; i++)
            {
                sizeMap[index + i] = null;
            }
            // Shifts each later item down by actualCount, which moves the nulled slots to the end.
            // For [a,b,null,null,c,d] with index 2: c moves to 2, giving [a,b,c,null,null,d], then
            // d moves to 3, giving [a,b,c,d,null,null]. The next loop drops the trailing nulls.
            for (int i = index + actualCount; i < sizeMap.Count; i++)
            {
                Point p = sizeMap.ElementAt(i);
                sizeMap.RemoveAt(i);
                sizeMap.Insert(i - actualCount, p);
            }
            for (int i = 0; i < actualCount; i++)
            {
                sizeMap.RemoveAt(sizeMap.Count - 1);
            }
            refreshLineMap();
        }

        /// <summary>
        /// Sets one item's size. An unchanged known size, compared by X and Y, leaves the lines as
        /// they are; any other change rebuilds the lines from index onward. An index equal to the
        /// item count appends the size, and a larger index makes List.Insert throw.
        /// </summary>
        public void setItem(int index, Point newSize)
        {
            if (!valid())
            {
                return;
            }
            if (sizeMap.ElementAtOrDefault(index) != null)
            {
                Point curSize = sizeMap.ElementAt(index);
                if (!curSize.Equals(newSize))
                {
                    invalidateLineMapAfter(index);
                    sizeMap[index] = newSize;
                    refreshLineMap();
                }
            }
            else
            {
                invalidateLineMapAfter(index);
                if (index < sizeMap.Count)
                {
                    sizeMap[index] = newSize;
                }
                else
                {
                    sizeMap.Insert(index, newSize);
                }
                refreshLineMap();
            }
        }

        /// <summary>
        /// Moves the block of count items that starts at from. Moving up (to &lt; from), the block
        /// starts at to: from 3, to 1, count 2 turns [a,b,c,d,e] into [a,d,e,b,c]. Moving down, to
        /// is the index just past the block's new end: from 0, to 3, count 2 turns [a,b,c,d,e] into
        /// [c,a,b,d,e].
        /// </summary>
        public void move(int from, int to, int count)
        {
            if (!valid())
            {
                return;
            }
            invalidateLineMapAfter(Math.Min(from, to));
            Point[] points = new Point[count];
            for (int f = from; f < from + count; f++)
            {
                points[f - from] = sizeMap.ElementAt(f);
            }
            bool movingUp = from - to > 0;
            int listMoveCount = Math.Abs(from - to);
            if (!movingUp)
            {
                listMoveCount -= count;
            }
            int moveItemAt = movingUp ? from - 1 : from + count;
            int directionInt = movingUp ? -1 : 1;
            // Slides the items lying between the old and new block positions by count places,
            // against the block's direction. The saved block is then written into the gap this
            // leaves.
            for (int i = 0; i < listMoveCount; i++)
            {
                sizeMap[moveItemAt - directionInt * count] = sizeMap.ElementAt(moveItemAt);
                moveItemAt += directionInt;
            }

            int insertPointsAt = to;
            if (!movingUp)
            {
                insertPointsAt = from + listMoveCount;
            }
            foreach (Point p in points)
            {
                sizeMap[insertPointsAt++] = p;
            }
            refreshLineMap();
        }

        public int[] getLineMap()
        {
            if (!valid())
            {
                return new int[0];
            }
            int[] map = new int[lineMap.Count];
            for (int i = 0; i < lineMap.Count; i++)
            {
                map[i] = lineMap.ElementAt(i).itemCount;
            }
            return map;
        }

        public int ItemLineIndex(int itemIndex)
        {
            if (!valid())
            {
                return NOT_FOUND;
            }
            int count = 0;
            for (int i = 0; i < lineMap.Count; i++)
            {
                count += lineMap.ElementAt(i).itemCount;
                if (count >= (itemIndex + 1))
                {
                    return i;
                }
            }
            return NOT_FOUND;
        }

        public Line containingLine(int itemIndex)
        {
            if (!valid())
            {
                return null;
            }
            else
            {
                return getLine(ItemLineIndex(itemIndex));
            }
        }

        /// <summary>
        /// Sums the item counts of the lines before lineIndex. A lineIndex past the number of lines
        /// makes ElementAt throw.
        /// </summary>
        public int firstItemIndex(int lineIndex)
        {
            if (!valid())
            {
                return NOT_FOUND;
            }
            int itemIndex = 0;
            for (int i = 0; i < lineIndex; i++)
            {
                itemIndex += lineMap.ElementAt(i).itemCount;
            }
            return itemIndex;
        }

        public Line getLine(int lineIndex)
        {
            if (!valid())
            {
                return null;
            }
            else
            {
                return lineMap.ElementAtOrDefault(lineIndex);
            }
        }

        public bool hasPreviousLineCached(int itemIndex)
        {
            if (!valid())
            {
                return false;
            }
            int lineIndex = ItemLineIndex(itemIndex);
            if (lineIndex == NOT_FOUND)
            {
                return false;
            }
            else
            {
                if (lineIndex > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool hasNextLineCached(int itemIndex)
        {
            if (!valid())
            {
                return false;
            }
            int lineIndex = ItemLineIndex(itemIndex);
            if (lineIndex == NOT_FOUND)
            {
                return false;
            }
            else
            {
                return lineMap.ElementAtOrDefault(lineIndex + 1) != null;
            }
        }

        public void clear()
        {
            sizeMap.Clear();
            lineMap.Clear();
        }

        /// <summary>
        /// Changing the width discards every line and rebuilds them from the first item. A width of
        /// zero or less leaves the line map empty.
        /// </summary>
        public void contentAreaWidth(int width)
        {
            _contentAreaWidth = width;
            lineMap.Clear();
            refreshLineMap();
        }

        public int contentAreaWidth()
        {
            return _contentAreaWidth;
        }

        public bool valid()
        {
            return _contentAreaWidth > 0;
        }

        public void startBatchSetting()
        {
            batchSetting = true;
        }

        /// <summary>
        /// Rebuilds all lines from scratch, since edits made during the batch did not update them.
        /// </summary>
        public void endBatchSetting()
        {
            batchSetting = false;
            lineMap.Clear();
            refreshLineMap();
        }

        private void makeSpace(int startIndex, int count)
        {
            for (int i = 0; i < count; i++)
            {
                sizeMap.Insert(startIndex, null);
            }
            //remove old entry
            for (int i = startIndex; i < startIndex + count; i++)
            {
                sizeMap[i] = null;
            }
        }

        /// <summary>
        /// Builds lines starting at the first item not covered by lineMap, until it reaches a null
        /// size or the end of the list. With width 100, no per-line limit and widths 40, 50, 30: 40
        /// and 90 fit, 120 does not. So the line {2 items, 90} is stored, and 30 opens the line {1
        /// item, 30}, which is stored after the loop.
        /// </summary>
        private void refreshLineMap()
        {
            if (!valid() || batchSetting)
            {
                return;
            }
            int index = refreshLineMapStartIndex();
            Point curSize = sizeMap.ElementAtOrDefault(index);
            int lineIndex = lineMap.Count;
            int curLineItemCount = 0;
            // Normally no existing line holds index, so a fresh line is started and later inserted
            // after the existing lines.
            Line curLine = containingLine(index);
            if (curLine == null)
            {
                curLine = new Line();
            }
            else
            {
                lineIndex = ItemLineIndex(index);
            }
            int curWidth = curLine.totalWidth;
            while (curSize != null)
            {
                curWidth += curSize.X;
                curLineItemCount++;
                if (curWidth <= _contentAreaWidth)
                {
                    if (itemPerLine > 0)
                    {
                        // The count already includes the new item, so exceeding the limit means
                        // this item opens a new line.
                        if (curLineItemCount > itemPerLine)
                        {
                            //Line end due to itemPerLine limit
                            lineMap.Insert(lineIndex, curLine);
                            curLine = new Line();
                            addToLine(curLine, curSize, index);
                            lineIndex++;
                            curWidth = curSize.X;
                            curLineItemCount = 1;
                        }
                        else
                        {
                            addToLine(curLine, curSize, index);
                        }
                    }
                    else
                    {
                        addToLine(curLine, curSize, index);
                    }
                }
                else
                {
                    lineMap.Insert(lineIndex, curLine);
                    curLine = new Line();
                    addToLine(curLine, curSize, index);
                    lineIndex++;
                    curWidth = curSize.X;
                    curLineItemCount = 1;
                }
                index++;
                curSize = sizeMap.ElementAtOrDefault(index);
            }
            if (curLine.itemCount > 0)
            {
                lineMap.Insert(lineIndex, curLine);
            }
        }

        /// <summary>
        /// Adds the item to the line's count and width and updates the tallest height. On equal
        /// heights the later item's index wins: heights 20, 30, 30 record the third item.
        /// </summary>
        private void addToLine(Line line, Point item, int index)
        {
            line.itemCount++;
            line.totalWidth += item.X;
            line.maxHeight = item.Y > line.maxHeight ? item.Y : line.maxHeight;
            if (item.Y == line.maxHeight)
            {
                line.maxHeightIndex = index;
            }
        }

        /// <summary>
        /// Clamps count so that index + count does not pass the item count.
        /// </summary>
        private int ActualCount(int index, int count)
        {
            if ((index + count) <= sizeMap.Count)
            {
                return count;
            }
            else
            {
                return (sizeMap.Count - index);
            }
        }

        /// <summary>
        /// Drops the line holding itemIndex and every later line. When no line holds it, as for an
        /// item just past the cached lines, the last line is dropped instead, so the rebuild can
        /// add new items to it if they fit.
        /// </summary>
        private void invalidateLineMapAfter(int itemIndex)
        {
            if (batchSetting)
            {
                return;
            }
            int lineIndex = ItemLineIndex(itemIndex);
            Line curLine = lineMap.ElementAtOrDefault(lineIndex);
            if (curLine == null && lineMap.Count > 0)
            {
                lineMap.RemoveAt(lineMap.Count - 1);
            }
            while (curLine != null)
            {
                lineMap.RemoveAt(lineIndex);
                curLine = lineMap.ElementAtOrDefault(lineIndex);
            }
        }

        /// <summary>
        /// The first item after all cached lines, or NOT_FOUND when the lines already cover every
        /// item.
        /// </summary>
        private int refreshLineMapStartIndex()
        {
            int index = 0;
            for (int i = 0; i < lineMap.Count; i++)
            {
                index += lineMap.ElementAt(i).itemCount;
            }
            if (index >= sizeMap.Count)
            {
                return NOT_FOUND;
            }
            return index;
        }
    }
}
