/*
 * An MvvmCross recycler adapter that changes only how rows are created. Each row is inflated from
 * the flight layout with its own binding context and wrapped in a CabinAnnualRouteCheckViewHolder.
 * Binding items to rows is left to the base adapter.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck
{
    /// <summary>
    /// Suggested flights of the day chosen for the cabin annual route check; tapping one runs
    /// SelectedFlightCommand with it.
    /// </summary>
    public class CabinAnnualRouteCheckAdapter : MvxRecyclerAdapter
    {
        public IMvxCommand<FlightExtended> SelectedFlightCommand { get; set; }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The row's binding context uses the adapter's inflater holder, or none when the
            // adapter has no binding context.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_cabin_annual_route_check_flight, itemBindingContext);

            return new CabinAnnualRouteCheckViewHolder(view, itemBindingContext);
        }
    }
}
