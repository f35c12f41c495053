/*
 * Adds horizontal spacing around RecyclerView items. The first and last items get outer margins,
 * and each inner edge gets half a separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.Controls.Pressables.Container
{
    public class SpacingItemDecoration : RecyclerView.ItemDecoration
    {
        public IEnumerable<object> ItemsSource { get; set; }

        private int _right;
        private int _left;
        private int _separator;

        public SpacingItemDecoration(int right, int left, int separator)
        {
            _right = right;
            _left = left;
            _separator = separator;
        }

        [Obsolete("deprecated")]
        public override void GetItemOffsets(Rect outRect, int itemPosition, RecyclerView parent)
        {
            if (itemPosition == 0)
            {
                outRect.Left = _left;
            }
            else
            {
                // Neighbouring items each take half. A separator of 16 gives 8 + 8, while 15 gives
                // 7 + 7 = 14 after integer division.
                outRect.Left = _separator / 2;
            }

            // When ItemsSource is null the comparison is false, so no item is treated as last.
            if (ItemsSource?.Count() - 1 == itemPosition)
            {
                outRect.Right = _right;
            }
            else
            {
                outRect.Right = _separator / 2;
            }
        }
    }
}
