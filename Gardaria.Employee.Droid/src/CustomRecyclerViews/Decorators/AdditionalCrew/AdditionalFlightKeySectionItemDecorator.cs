/*
 * Draws flight section headers over a list of additional crew. The base decoration inflates the
 * header layout once through InflateHeaderView, then calls BindHeader before each draw, so this
 * one view is refilled with the date, departure airport, flight number and leg code of the
 * KeyFlightAdditionalCrew that starts the section.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.AdditionalCrew
{
    public class AdditionalFlightKeySectionItemDecorator : RecyclerSectionItemDecoration<KeyFlightAdditionalCrew>
    {
        private TextView _airportOrigin;
        private TextView _airportOriginTitle;
        private TextView _flightDate;
        private TextView _flightDateTitle;
        private TextView _flightNumber;
        private TextView _flightNumberTitle;
        private TextView _legCode;
        private TextView _legCodeTitle;

        public AdditionalFlightKeySectionItemDecorator(ISectionCallback<KeyFlightAdditionalCrew> sectionCallback) : base(sectionCallback)
        {
        }

        /// <summary>
        /// The view lookups run on every bind. They always find the same children, because the base
        /// passes the same inflated header each time.
        /// </summary>
        public override void BindHeader(KeyFlightAdditionalCrew itemHeader, View view)
        {
            _flightDateTitle = view.FindViewById<TextView>(Resource.Id.classification_flight_date);
            _flightDate = view.FindViewById<TextView>(Resource.Id.classification_date);
            _airportOriginTitle = view.FindViewById<TextView>(Resource.Id.classification_departure_airport);
            _airportOrigin = view.FindViewById<TextView>(Resource.Id.classification_airport);
            _flightNumberTitle = view.FindViewById<TextView>(Resource.Id.classification_flight_number);
            _flightNumber = view.FindViewById<TextView>(Resource.Id.classification_number);
            _legCodeTitle = view.FindViewById<TextView>(Resource.Id.classification_leg_code);
            _legCode = view.FindViewById<TextView>(Resource.Id.classification_code);

            // The slash in the pattern is the current culture's date separator, so this text can
            // differ by locale.
            _flightDate.Text = itemHeader.FlightDate.ToString("dd/MM/yy");
            _flightDateTitle.Text = AppResources.AdditionalCrewManagement_FlightDate;
            _airportOrigin.Text = itemHeader.DepartureAirport;
            _airportOriginTitle.Text = AppResources.AdditionalCrewManagement_DepartureAirport;
            _flightNumber.Text = itemHeader.FlightNumber.ToString();
            _flightNumberTitle.Text = AppResources.AdditionalCrewManagement_FlightNumber;
            _legCode.Text = itemHeader.LegCode;
            _legCodeTitle.Text = AppResources.AdditionalCrewManagement_LegCode;
        }

        /// <summary>
        /// Inflating against the list without attaching gives the header its layout parameters,
        /// which the base's measuring step reads. The view is never added to the list itself.
        /// </summary>
        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            return LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.new_classification_group_card_header, parent, false);
        }
    }
}
