/*
 * Supplies the item rows for a sticky-header list. The section callback and the header decoration
 * are passed to the base class. Here each row is inflated from the request layout and given its
 * HopOnRouteView as data context.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Hop;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop
{
    /// <summary>
    /// The crew member's own hop-on requests, grouped under section titles (active and inactive
    /// requests), one request card per row.
    /// </summary>
    public class HopRequestAdapter : StickyHeaderRecyclerAdapter<string, HopOnRouteView>
    {
        public HopRequestAdapter(SectionCallback<string> sectionCallback, RecyclerSectionItemDecoration<string> headerDecoration)
            : base(sectionCallback, headerDecoration)
        {
        }

        /// <summary>
        /// Holders of any other type are left untouched.
        /// </summary>
        public override void BindItem(RecyclerView.ViewHolder holder, HopOnRouteView item, int position)
        {
            if (!(holder is HopRequestViewHolder viewHolder))
                return;

            viewHolder.DataContext = item;
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            // Each row gets its own binding context, using the adapter's inflater holder when the
            // adapter has a binding context.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var itemView = InflateViewForHolder(parent, Resource.Layout.item_hop_request, bindingContext);

            return new HopRequestViewHolder(itemView, bindingContext);
        }
    }
}
