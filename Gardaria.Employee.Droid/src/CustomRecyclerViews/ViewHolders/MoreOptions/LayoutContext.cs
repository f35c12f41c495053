/*
 * Carries the flow layout options together with how many items the line being laid out already
 * holds.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    using Gardaria.Employee.Notify.Entities.DataModel.MoreOptions;

    public class LayoutContext
    {
        public FlowLayoutOptions layoutOptions;
        public int currentLineItemCount;

        /// <summary>
        /// The copy gets its options from FlowLayoutOptions.clone rather than sharing the source's
        /// reference.
        /// </summary>
        public static LayoutContext clone(LayoutContext layoutContext)
        {
            LayoutContext l = new LayoutContext();
            l.currentLineItemCount = layoutContext.currentLineItemCount;
            l.layoutOptions = FlowLayoutOptions.clone(layoutContext.layoutOptions);
            return l;
        }

        /// <summary>
        /// Shares the given options instance, and the line item count starts at zero.
        /// </summary>
        public static LayoutContext fromLayoutOptions(FlowLayoutOptions layoutOptions)
        {
            LayoutContext l = new LayoutContext();
            l.layoutOptions = layoutOptions;
            return l;
        }
    }
}
