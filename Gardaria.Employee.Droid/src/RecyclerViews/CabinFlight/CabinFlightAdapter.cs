/*
 * Binds a list of cabin flights to RecyclerView rows built from the cabin flight cell layout,
 * filling each view holder's text properties from the flight entity. Expansion state lives in a
 * bool array kept parallel to the source list. The array is rebuilt all false whenever the list is
 * set, and it is read during binding to set the arrow angle and the observations line limit. It is
 * public, so code outside the adapter can change it. Each view holder gets the translation service
 * resolved from the MvvmCross container and a reference back to this adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Gardaria.Employee.Notify.Entities.DataModel.Flight;
using Gardaria.Employee.Droid.RecyclerViews.Base;
using Xamarin.Forms;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Services.IServices;
using MvvmCross;

namespace Gardaria.Employee.Droid.RecyclerViews.CabinFlight
{
    public class CabinFlightAdapter : CustomAdapter
    {
        /// <summary>
        /// Produces the localized time text shown after the raw time in StdText and StaText; the
        /// format is passed as the converter parameter.
        /// </summary>
        private readonly IValueConverter toLocalizetTimeConverter = new DatetimeToLocalizedTimeConverter();
        private readonly ITranslationService _translation;

        List<FlightExtendedCabin> _source;
        /// <summary>
        /// One flag per source item at the same index; setting a new list resets every row to
        /// collapsed.
        /// </summary>
        public bool[] ExpandedMemory;

        public override int ItemCount => _source.Count;

        public const string Euro = "€";
        

        public CabinFlightAdapter(List<FlightExtendedCabin> source)
        {
            _source = source;
            ExpandedMemory = _source.Select(c => false).ToArray();
            _translation = Mvx.IoCProvider.Resolve<ITranslationService>();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = _source[position];
            var cabinFlightHolder = holder as CabinFlightViewHolder;

            cabinFlightHolder.Item = item;

            cabinFlightHolder.DepartureText = item.Departure;
            cabinFlightHolder.ArrivalText = item.Arrival;
            cabinFlightHolder.FlightNumberText = item.FlightNumber.ToString();
            // Shows the raw time as HH:mm with a Z suffix, then the converter's version of the
            // same time; a null time leaves the part before " Z - " empty.
            cabinFlightHolder.StdText = $"{item.ScheduledTimeOfDeparture?.ToString("HH:mm")} Z - {toLocalizetTimeConverter.Convert(item.ScheduledTimeOfDeparture, typeof(DateTime), "HH:mm", null)}";
            cabinFlightHolder.ActualDepartureOrDefaultText = item.GetDepartureActualTimeOrDefault();
            // Without passenger data this shows a bare "0" with no "pax" suffix; otherwise, for
            // example, Expected 120 gives "120 pax".
            cabinFlightHolder.ExpectedPaxText = item.Paxs == null ? "0" : $"{item.Paxs.Expected} pax";
            cabinFlightHolder.StaText = $"{item.ScheduledTimeOfArrival?.ToString("HH:mm")} Z - {toLocalizetTimeConverter.Convert(item.ScheduledTimeOfArrival, typeof(DateTime), "HH:mm", null)}";
            cabinFlightHolder.ActualArrivalOrDefaultText = item.GetArrivalActualTimeOrDefault();
            cabinFlightHolder.AircraftRegistrationText = item.Aircraft.AircraftRegistrationId;
            cabinFlightHolder.CapacityText = item.Paxs == null ? "0" : $"{item.Paxs.TotalPassengers} pax";
            cabinFlightHolder.FlightTypeText = item.Aircraft.Type.IataCode;
            cabinFlightHolder.FleetText = item.Aircraft.EquipmentType.ToString();
            // Targets appear only when Commission exists and both Target and SuperTarget have
            // values, so 150 and 200 give "150€/200€". Every other case shows the not-available
            // resource text.
            cabinFlightHolder.BistroTargetsText = item.Commission != null
                                                ? item.Commission.Target.HasValue
                                                            ? item.Commission.SuperTarget.HasValue
                                                                        ? $"{item.Commission.Target}{Euro}/{item.Commission.SuperTarget}{Euro}"
                                                                        : Notify.Resources.AppResources.CabinFlightList_BistroTargets_NotAvailable
                                                            : Notify.Resources.AppResources.CabinFlightList_BistroTargets_NotAvailable
                                                : Notify.Resources.AppResources.CabinFlightList_BistroTargets_NotAvailable;
            cabinFlightHolder.LandingCardsText = item.LandingCards;
            cabinFlightHolder.ArrivalSchengenText = item.IsArrivalSchengen;
            cabinFlightHolder.DepartureSchengenText = item.IsDepartureSchengen;
            cabinFlightHolder.AdLanguajeText  = item.GetFormattedLanguages();
            cabinFlightHolder.ObservationsText = item.Comments;
            // The type button is enabled only when ServiceType has a length of exactly 1.
            cabinFlightHolder.TypeButton.Enabled = (item.ServiceType.Length == 1) ? true : false;

            // The flag is looked up by the holder's AdapterPosition. Both branches set the arrow
            // angle and the line limit, so a recycled holder never keeps another row's expanded
            // look.
            if (ExpandedMemory[cabinFlightHolder.AdapterPosition])
            {
                cabinFlightHolder.ArrowImage.Rotation = 90;
                cabinFlightHolder.ObservationsLines = int.MaxValue;
            }
            else
            {
                cabinFlightHolder.ArrowImage.Rotation = 270;
                cabinFlightHolder.ObservationsLines = 1;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);
            Android.Views.View itemView = inflater.Inflate(Resource.Layout.view_cabin_flight_cell, parent, false);
            return new CabinFlightViewHolder(itemView, _translation, this);
        }

        public override void SetSource(IEnumerable<object> source)
        {
            // The cast throws if an element is not a FlightExtendedCabin. The flag array is
            // rebuilt before NotifyDataSetChanged, so rebinding never indexes an array sized for
            // the old list.
            _source = source.Cast<FlightExtendedCabin>().ToList();
            ExpandedMemory = _source.Select(c => false).ToArray();
            NotifyDataSetChanged();
        }

    }
}
