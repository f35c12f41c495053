/*
 * Computes the visible content edges of a RecyclerView from its size and padding. It also decides
 * where a flow layout starts and when the next child must go on a new line, from the alignment and
 * per-line item limit in a LayoutContext.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    using Android.Graphics;
    using AndroidX.RecyclerView.Widget;
    using Gardaria.Employee.Notify.Entities.DataModel.MoreOptions;

    public class LayoutHelper
    {
        RecyclerView.LayoutManager layoutManager;

        private RecyclerView recyclerView;

        public LayoutHelper(RecyclerView.LayoutManager layoutManager, RecyclerView recyclerView)
        {
            this.layoutManager = layoutManager;
            this.recyclerView = recyclerView;
        }

        public int leftVisibleEdge()
        {
            return recyclerView.PaddingLeft;
        }

        public int rightVisibleEdge()
        {
            return layoutManager.Width - layoutManager.PaddingRight;
        }

        /// <summary>
        /// Width between the left and right paddings: a width of 400 with paddings of 16 on each
        /// side gives 368.
        /// </summary>
        public int visibleAreaWidth()
        {
            return rightVisibleEdge() - leftVisibleEdge();
        }

        public int topVisibleEdge()
        {
            return layoutManager.PaddingTop;
        }

        public int bottomVisibleEdge()
        {
            return layoutManager.Height - layoutManager.PaddingBottom;
        }


        public static bool hasItemsPerLineLimit(FlowLayoutOptions layoutOptions)
        {
            return layoutOptions.itemsPerLine > 0;
        }

        /// <summary>
        /// A full line forces a break first. Otherwise, for any alignment but RIGHT, x is the next
        /// child's left edge, and a child ending past rightEdge breaks the line: x 250, width 60
        /// and rightEdge 300 give 310 &gt; 300. For RIGHT, children are placed leftward from x and
        /// break when they would pass leftEdge.
        /// </summary>
        public static bool shouldStartNewline(int x, int childWidth, int leftEdge, int rightEdge, LayoutContext layoutContext)
        {
            if (hasItemsPerLineLimit(layoutContext.layoutOptions) && layoutContext.currentLineItemCount == layoutContext.layoutOptions.itemsPerLine)
            {
                return true;
            }
            else
            {
                switch (layoutContext.layoutOptions.alignment)
                {
                    default:
                        return x + childWidth > rightEdge;
                    case Alignment.RIGHT:
                        return x - childWidth < leftEdge;
                }
            }
        }



        /// <summary>
        /// Layout starts at the top-left visible corner, or at the top-right corner for RIGHT
        /// alignment.
        /// </summary>
        public Point layoutStartPoint(LayoutContext layoutContext)
        {
            switch (layoutContext.layoutOptions.alignment)
            {
                default:
                    return new Point(leftVisibleEdge(), topVisibleEdge());
                case Alignment.RIGHT:
                    return new Point(rightVisibleEdge(), topVisibleEdge());
            }
        }
    }
}
