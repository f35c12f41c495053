/*
 * Shows one flight as a pressable row with fixed localized labels for flight number and departure,
 * plus values bound from a FlightExtended. The constructor sets the labels once and binds
 * FlightNumberWithLegCode and Departure after the data context arrives. Taps on the inner layout
 * go to the owning adapter's SelectedFlightCommand.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WelsaLin.Domain.Flights.ValueObject.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckViewHolder : MvxRecyclerViewHolder
    {
        public ConstraintLayout CellLayout { get; set; }

        public CabinCrewImprovementCheckViewHolder(View itemView, IMvxAndroidBindingContext context) :
                   base(itemView, context)
        {
            CellLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.pressable_region);

            // The handler sits on the inner pressable_region layout, not on the item view, and
            // reads DataContext at the time of the tap, so a recycled row sends its current
            // flight. A tap is ignored if the data context is not a FlightExtended or the adapter
            // is not a CabinCrewImprovementCheckAdapter.
            CellLayout.Click += (_, __) =>
            {
                if (!(DataContext is FlightExtended extended))
                {
                    return;
                }

                var bindedAdapter = BindingAdapter as CabinCrewImprovementCheckAdapter;
                if (bindedAdapter is null)
                {
                    return;
                }

                bindedAdapter.SelectedFlightCommand.Execute(extended);
            };

            var flightNumber = itemView.FindViewById<TextView>(Resource.Id.label_flight_number);

            // The labels are set from resources instead of being bound because they are the same
            // on every row; only the value views change per flight.
            flightNumber.Text = AppResources.CabinAnnualRouteCheck_Flight_Number;

            var flightNumberValue = itemView.FindViewById<TextView>(Resource.Id.label_flight_number_value);

            var departure = itemView.FindViewById<TextView>(Resource.Id.label_origin_destination);

            departure.Text = AppResources.CabinAnnualRouteCheck_Departure;

            var departureBaseValue = itemView.FindViewById<TextView>(Resource.Id.label_origin_destination_value);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinCrewImprovementCheckViewHolder, FlightExtended>();

                set.Bind(flightNumberValue).For(v => v.Text).To(vm => vm.FlightNumberWithLegCode);

                set.Bind(departureBaseValue).For(v => v.Text).To(vm => vm.Departure);

                set.Apply();
            });
        }
    }
}
