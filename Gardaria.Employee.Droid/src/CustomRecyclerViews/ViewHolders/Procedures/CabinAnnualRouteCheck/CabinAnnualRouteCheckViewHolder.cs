/*
 * Shows one flight in a selectable list: two fixed captions from app resources and two values
 * bound from a FlightExtended data context. Taps on the cell layout are handled by a click handler
 * set in the constructor rather than by the item-view click override. They pass the flight to the
 * adapter's SelectedFlightCommand.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckViewHolder : MvxRecyclerViewHolder
    {
        public ConstraintLayout CellLayout { get; set; }

        public CabinAnnualRouteCheckViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            CellLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.crew_baggage_layout);
            // Attached once when the holder is created. The handler reads DataContext and
            // BindingAdapter at tap time, so it follows whatever item the recycled holder shows by
            // then.
            CellLayout.Click += (_, _) =>
            {
	            if (!(this.DataContext is FlightExtended item)) return;

	            if (!(BindingAdapter is CabinAnnualRouteCheckAdapter adapter)) return;

	            adapter.SelectedFlightCommand.Execute(item);
            };

            var flightNumberLabel = itemView.FindViewById<TextView>(Resource.Id.flight_number_label);
            // Caption texts are set once here and never rebound; only the value labels change with
            // the item.
            flightNumberLabel.Text = Notify.Resources.AppResources.CabinAnnualRouteCheck_Flight_Number;

            var flightNumberValue = itemView.FindViewById<TextView>(Resource.Id.flight_number_value_label);

            var departureLabel = itemView.FindViewById<TextView>(Resource.Id.departure_label);
            departureLabel.Text = Notify.Resources.AppResources.CabinAnnualRouteCheck_Departure;

            var departureBaseValue = itemView.FindViewById<TextView>(Resource.Id.departure_value_label);

            this.DelayBind(() =>
            {
                // Bindings wait for the data context, which supplies the flight number with its
                // leg code and the departure value.
                var set = this.CreateBindingSet<CabinAnnualRouteCheckViewHolder, FlightExtended>();

                set.Bind(flightNumberValue).For(v => v.Text).To(vm => vm.FlightNumberWithLegCode);
                set.Bind(departureBaseValue).For(v => v.Text).To(vm => vm.Departure);

                set.Apply();
            });
        }
    }
}
