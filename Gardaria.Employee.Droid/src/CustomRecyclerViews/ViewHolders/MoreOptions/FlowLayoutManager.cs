namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    using System;
    using System.Collections.Generic;
    using Android.Views;
    using AndroidX.RecyclerView.Widget;
    using Gardaria.Employee.Notify.Entities.DataModel.MoreOptions;

    /// <summary>
    /// Lays items out in lines that wrap, like words in a paragraph: an item goes on the current
    /// line while it fits (and the line holds fewer than itemsPerLine items), else it starts the
    /// next line. Lines start from the left or, with RIGHT alignment, from the right.
    /// </summary>
    public class FlowLayoutManager : RecyclerView.LayoutManager
    {
        private readonly FlowLayoutOptions _layoutOptions;

        public FlowLayoutManager() : this(new FlowLayoutOptions())
        {
        }

        public FlowLayoutManager(FlowLayoutOptions layoutOptions)
        {
            _layoutOptions = layoutOptions;
        }

        /// <summary>
        /// The recycler view this manager lays out, or null while it is attached to none.
        /// </summary>
        public RecyclerView RecyclerRef => RecyclerView;

        /// <summary>
        /// Items take the size of their content.
        /// </summary>
        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams()
        {
            return new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// Vertical distance from the line of the first child shown to the line of the target
        /// item: positive when the target lies below, negative above, 0 on the same line. Lines are
        /// worked out from the children's measured sizes; a target that is not shown gives 0, as
        /// no distance to it is known.
        /// </summary>
        public int getOffsetOfItemToFirstChild(int targetPosition, RecyclerView recyclerView)
        {
            if (recyclerView == null || ChildCount == 0)
            {
                return 0;
            }

            var lineTops = LineTops(recyclerView);
            var firstChildPosition = recyclerView.GetChildAdapterPosition(GetChildAt(0));

            if (!lineTops.TryGetValue(targetPosition, out var targetTop) || !lineTops.TryGetValue(firstChildPosition, out var firstTop))
            {
                return 0;
            }

            return targetTop - firstTop;
        }

        /// <summary>
        /// The top of the line each shown item falls on, by adapter position.
        /// </summary>
        private Dictionary<int, int> LineTops(RecyclerView recyclerView)
        {
            var helper = new LayoutHelper(this, recyclerView);
            var layoutContext = LayoutContext.fromLayoutOptions(_layoutOptions);
            var start = helper.layoutStartPoint(layoutContext);
            var rightAligned = _layoutOptions.alignment == Alignment.RIGHT;

            var x = start.X;
            var lineTop = start.Y;
            var lineHeight = 0;
            var tops = new Dictionary<int, int>();
            var unspecified = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);

            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.Measure(unspecified, unspecified);
                var width = child.MeasuredWidth;

                if (layoutContext.currentLineItemCount > 0 &&
                    LayoutHelper.shouldStartNewline(x, width, helper.leftVisibleEdge(), helper.rightVisibleEdge(), layoutContext))
                {
                    lineTop += lineHeight;
                    lineHeight = 0;
                    x = start.X;
                    layoutContext.currentLineItemCount = 0;
                }

                tops[recyclerView.GetChildAdapterPosition(child)] = lineTop;

                x += rightAligned ? -width : width;
                lineHeight = Math.Max(lineHeight, child.MeasuredHeight);
                layoutContext.currentLineItemCount++;
            }

            return tops;
        }
    }
}
