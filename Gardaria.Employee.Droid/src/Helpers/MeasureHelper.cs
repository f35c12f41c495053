using Xamarin.Forms;
using Gardaria.Employee.Forms.Controls.Collections;
using Gardaria.Employee.Forms.Helpers;

namespace Gardaria.Employee.Droid.Helpers
{
    public static class MeasureHelper
    {
        //Considering the top and bottom spacing in Dp
        public const int RecyclerViewItemVerticalMarginDp = 2;

       

        /// <summary>
        /// Returns how many items of ItemWidth fit side by side in availableWidth pixels, counting
        /// spacing and padding; never less than 1.
        /// </summary>
        public static int ComputeSpan(int availableWidth, VPCollectionView element)
        {
            var horizontalInterItemsSpacing   = PlatformHelper.Instance.DpToPixels(element.ItemSpacing);
            var totalHorizontalMarginInPixels =
                PlatformHelper.Instance.DpToPixels(element.CollectionPadding.Left) +
                PlatformHelper.Instance.DpToPixels(element.CollectionPadding.Right);

            // The item width is rounded down, so a fractional pixel never pushes an item into the
            // next row.
            int itemWidth = PlatformHelper.Instance.DpToPixels(element.ItemWidth, PlatformHelper.Rounding.Down);

            var span  = 0;
            int minimumViewItemWidth;

            // With item 300, spacing 16, padding 32 and width 1000: span 3 needs 964 and fits,
            // span 4 needs 1280, so the result is 3.
            do
            {
                span += 1;

                int spaceBetweenItems = (horizontalInterItemsSpacing) * (span - 1);

                minimumViewItemWidth = (itemWidth) * (span) + spaceBetweenItems + totalHorizontalMarginInPixels;

            } while (minimumViewItemWidth <= availableWidth);

            // Minus 1 because we calculate span +1 to get out of the loop, in other words, we calculate a span that does not fit.
            span-= 1;

            // An item wider than the whole width still gets one column, so the grid never has zero
            // columns.
            if(span==0)
                return 1;

            return span;
        }
    }
}
