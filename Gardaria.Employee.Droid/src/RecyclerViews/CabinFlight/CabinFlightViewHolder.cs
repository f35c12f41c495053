/*
 * Fills one flight row of a RecyclerView. Each write-only property takes a value, puts a
 * translated label in front of it and shows the pair with only the label in bold. Boolean
 * properties become translated yes/no text. The time-pair properties choose an actual or an
 * estimated label and show the time first as formatted and then as converted by the localizing
 * converter. Tapping the observations container flips the adapter's per-position expansion flag
 * and asks the adapter to rebind that row. The two buttons run commands on the bound Item, so Item
 * must be assigned before either button is tapped.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel.Flight;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using static Android.Resource;

namespace Gardaria.Employee.Droid.RecyclerViews.CabinFlight
{
    public class CabinFlightViewHolder : RecyclerView.ViewHolder
    {
        private readonly ITranslationService _translation;
        /// <summary>
        /// One converter instance per holder; the time setters use it to turn a DateTime into
        /// localized "HH:mm" text.
        /// </summary>
        private readonly Xamarin.Forms.IValueConverter toLocalizetTimeConverter = new DatetimeToLocalizedTimeConverter();

        private readonly TextView FlightNumber;
        private readonly TextView Departure;
        private readonly TextView Std;
        private readonly TextView Etd;
        private readonly TextView ExpectedPax;
        private readonly TextView Arrival;
        private readonly TextView Sta;
        private readonly TextView Eta;
        private readonly TextView AircraftRegistration;
        private readonly TextView Capacity;
        private readonly TextView FlightType;
        private readonly TextView Fleet;
        private readonly TextView AdLanguage;
        private readonly TextView LandingCards;
        private readonly TextView BistroTargets;
        private readonly TextView SchengenArrival;
        private readonly TextView SchengenDeparture;
        private readonly TextView Obervations;
        /// <summary>
        /// Hidden when there are no observations. Its tap handler toggles the row's expansion state
        /// in the adapter.
        /// </summary>
        private readonly LinearLayout ObsernationContainer;
        public readonly Button SphButton;
        public readonly Button TypeButton;

        public string FlightNumberText
        {
            set
            {
                // Every setter translates its label again at the moment it is set, so the label
                // follows the current language of the translation service.
                SetFormatedTextView(FlightNumber, _translation.Translate("CabinFlightList_FlightNumber"), value);
            }
        }

        public string DepartureText
        {
            set
            {
                SetFormatedTextView(Departure, _translation.Translate("CabinFlightList_Departure"), value);
            }
        }

        public string StdText
        {
            set
            {
                SetFormatedTextView(Std, _translation.Translate("CabinFlightList_Std"), value);
            }
        }

        /// <summary>
        /// Key true selects the actual-time label and false the estimated-time label. A null Value
        /// leaves only the label, because the value passed on is null.
        /// </summary>
        public KeyValuePair<bool, DateTime?> ActualDepartureOrDefaultText
        {
            set
            {
                // For 14:05 the text becomes "14:05 Z - " followed by the converter's "HH:mm"
                // output for the same DateTime. With no time, the separator is empty as well.
                var space = value.Value.HasValue ? " Z - " : "";
                SetFormatedTextView(
                    Etd,
                    value.Key ? _translation.Translate("CabinFlightList_Atd") : _translation.Translate("CabinFlightList_Etd"),
                    value.Value.HasValue ? value.Value.Value.ToString("HH:mm") + space + toLocalizetTimeConverter.Convert(value.Value.Value, typeof(DateTime), "HH:mm", null) : null);
            }
        }

        public string ExpectedPaxText
        {
            set
            {
                SetFormatedTextView(ExpectedPax, _translation.Translate("CabinFlightList_ExpectedPax"), value);
            }
        }

        public string ArrivalText
        {
            set
            {
                SetFormatedTextView(Arrival, _translation.Translate("CabinFlightList_Arrival"), value);
            }
        }

        public string StaText
        {
            set
            {
                SetFormatedTextView(Sta, _translation.Translate("CabinFlightList_Sta"), value);
            }
        }

        public KeyValuePair<bool, DateTime?> ActualArrivalOrDefaultText
        {
            set
            {
                // Same layout as the departure pair, with the arrival labels and the Eta view.
                var space = value.Value.HasValue ? " Z - " : "";
                SetFormatedTextView(
                    Eta,
                    value.Key ? _translation.Translate("CabinFlightList_Ata") : _translation.Translate("CabinFlightList_Eta"),
                    value.Value.HasValue ? value.Value.Value.ToString("HH:mm") + space + toLocalizetTimeConverter.Convert(value.Value.Value, typeof(DateTime), "HH:mm", null) : null);
            }
        }

        public string AircraftRegistrationText
        {
            set
            {
                SetFormatedTextView(AircraftRegistration, _translation.Translate("CabinFlightList_AircraftRegistration"), value);
            }
        }

        public string CapacityText
        {
            set
            {
                SetFormatedTextView(Capacity, _translation.Translate("CabinFlightList_Capacity"), value);
            }
        }

        public string FlightTypeText
        {
            set
            {
                SetFormatedTextView(FlightType, _translation.Translate("CabinFlightList_FlightType"), value);
            }
        }

        public string FleetText
        {
            set
            {
                SetFormatedTextView(Fleet, _translation.Translate("CabinFlightList_Fleet"), value);
            }
        }

        public string AdLanguajeText
        {
            set
            {
                SetFormatedTextView(AdLanguage, _translation.Translate("CabinFlightList_AdLanguage"), value);
            }
        }

        public bool LandingCardsText
        {
            set
            {
                // The flag is turned into the translated yes/no word before it is formatted with
                // its label.
                string resourceString = BoolToStringResource(value);
                SetFormatedTextView(LandingCards, _translation.Translate("CabinFlightList_LandingCards"), resourceString);
            }
        }

        public string BistroTargetsText
        {
            set
            {
                SetFormatedTextView(BistroTargets, _translation.Translate("CabinFlightList_BistroTargets"), value);
            }
        }

        public bool ArrivalSchengenText
        {
            set
            {
                string resourceString = BoolToStringResource(value);
                SetFormatedTextView(SchengenArrival, _translation.Translate("CabinFlightList_ArrivalSchengen"), resourceString);
            }
        }

        public bool DepartureSchengenText
        {
            set
            {
                string resourceString = BoolToStringResource(value);
                SetFormatedTextView(SchengenDeparture, _translation.Translate("CabinFlightList_DepartureSchengen"), resourceString);
            }
        }

        public string ObservationsText
        {
            set
            {
                // Null or empty text hides the whole container. Gone also removes it from the
                // layout, so the row shrinks.
                if (string.IsNullOrEmpty(value))
                {
                    ObsernationContainer.Visibility = ViewStates.Gone;
                }
                else
                {
                    ObsernationContainer.Visibility = ViewStates.Visible;
                    Obervations.Text = value;
                }
            }
        }

        /// <summary>
        /// Caps the observation text at the given number of lines. The constructor starts it at one
        /// line.
        /// </summary>
        public int ObservationsLines { set => Obervations.SetMaxLines(value); }

        public ImageView ArrowImage { get; set; }
        /// <summary>
        /// Starts false. ArrowClick reads and writes the adapter's ExpandedMemory rather than this
        /// property.
        /// </summary>
        public bool IsExpanded { get; set; }
        public CabinFlightAdapter Adapter { get; set; }
        /// <summary>
        /// Must be set before a button tap, because both click handlers dereference it without a
        /// null check.
        /// </summary>
        public FlightExtendedCabin Item { get; set; }

        /// <summary>
        /// Looks up every child view once, so later setters skip the search. Each id must exist in
        /// the inflated layout, or the lookup returns null and the matching setter throws.
        /// </summary>
        public CabinFlightViewHolder(View itemView,
            ITranslationService translation,
            CabinFlightAdapter adapter)
            : base(itemView)
        {
            _translation = translation;
            Adapter = adapter;

            FlightNumber = itemView.FindViewById<TextView>(Resource.Id.tvFlightNumverId);
            Departure = itemView.FindViewById<TextView>(Resource.Id.tvDepartureId);
            Std = itemView.FindViewById<TextView>(Resource.Id.tvStdId);
            Etd = itemView.FindViewById<TextView>(Resource.Id.tvEtdId);
            ExpectedPax = itemView.FindViewById<TextView>(Resource.Id.tvExpectedPaxId);
            Arrival = itemView.FindViewById<TextView>(Resource.Id.tvArrivalId);
            Sta = itemView.FindViewById<TextView>(Resource.Id.tvStaId);
            Eta = itemView.FindViewById<TextView>(Resource.Id.tvEtaId);
            AircraftRegistration = itemView.FindViewById<TextView>(Resource.Id.tvAircraftRegistrationId);
            Capacity = itemView.FindViewById<TextView>(Resource.Id.tvCapacityId);
            FlightType = itemView.FindViewById<TextView>(Resource.Id.tvFlightTypeId);
            Fleet = itemView.FindViewById<TextView>(Resource.Id.tvFleetId);
            AdLanguage = itemView.FindViewById<TextView>(Resource.Id.tvAdLanguageId);
            LandingCards = itemView.FindViewById<TextView>(Resource.Id.tvLandingCardsId);
            BistroTargets = itemView.FindViewById<TextView>(Resource.Id.tvBistroTargetsId);
            SchengenArrival = itemView.FindViewById<TextView>(Resource.Id.tvArrivalSchengenId);
            SchengenDeparture = itemView.FindViewById<TextView>(Resource.Id.tvDepartureSchengenId);
            Obervations = itemView.FindViewById<TextView>(Resource.Id.tvObservationsId);
            ArrowImage = itemView.FindViewById<ImageView>(Resource.Id.imArrow);
            ObsernationContainer = itemView.FindViewById<LinearLayout>(Resource.Id.lyHattatoriaId);
            SphButton = itemView.FindViewById<Button>(Resource.Id.btSphId);
            TypeButton = itemView.FindViewById<Button>(Resource.Id.btTypeId);

            IsExpanded = false;

            Obervations.SetMaxLines(1);

            // Removing each handler before adding it keeps exactly one subscription per event.
            SphButton.Click -= SphButtonClick;
            SphButton.Click += SphButtonClick;
            TypeButton.Click -= TypeButtonClick;
            TypeButton.Click += TypeButtonClick;
            ObsernationContainer.Click -= ArrowClick;
            ObsernationContainer.Click += ArrowClick;
        }

        private void TypeButtonClick(object sender, EventArgs e)
        {
            // Passes the item's ServiceType to the command. The null-conditional skips a missing
            // command but not a missing Item.
            Item.ShowTypeTimeDialog?.Execute(Item.ServiceType);
        }

        private void SphButtonClick(object sender, EventArgs e)
        {
            // This command gets no parameter.
            Item.ShowSphDialog?.Execute(null);
        }

        private void SetFormatedTextView(TextView textView, string constant, string value)
        {
            // Joining the label and the value means a null value shows the label alone.
            var spannableString = new SpannableString(constant + value);
            // Only the label's characters are bold. With a 5-character label and "10:30",
            // positions 0–4 are bold. ExclusiveExclusive stops text inserted at either edge from
            // taking on the bold style.
            spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, constant.Count(), SpanTypes.ExclusiveExclusive);
            textView.TextFormatted = spannableString;
        }

        public void ArrowClick(object sender, EventArgs e)
        {
            // The flag is kept in the adapter by position, not in the holder, so the state
            // survives when holders are reused for other rows.
            var wasExpanded = Adapter.ExpandedMemory[AdapterPosition];
            Adapter.ExpandedMemory[AdapterPosition] = !wasExpanded;
            // Rebinding lets the adapter apply the new expansion state. This handler changes no
            // views itself.
            Adapter.NotifyItemChanged(AdapterPosition);
        }

        private string BoolToStringResource(bool value)
        {
            // Translated on every call, like the labels.
            return value ? _translation.Translate("CabinFlightList_YesValue") : _translation.Translate("CabinFlightList_NoValue");
        }
    }
}
