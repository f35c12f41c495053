/*
 * Shows one flight's technical details (times, delays, stands, passengers, aircraft and an REA
 * status strip) as a recycler view item bound to an ActivityFlightModel. The constructor looks up
 * every view, writes the fixed labels from AppResources, hooks the crew button to the adapter's
 * command and then registers MvvmCross bindings that run once a data context arrives. Most values
 * flow straight from the model into TextView.Text. The REA strip instead goes through three bool
 * properties whose setters share the _isReaVisible, _isReaInTime and _reaRequested fields and read
 * each other's current values, so its text and colours depend on which setter ran last. Delays and
 * stands are written only by the FlightTechnical setter, which also rewrites the departure and
 * arrival times.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Flights.ValueObjects;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.Resources;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    /// <summary>
    /// The base class supplies the DataContext and the binding context that DelayBind and
    /// CreateBindingSet use below.
    /// </summary>
    public class TechnicalFlightViewHolder : MvxRecyclerViewHolder, IFlightViewHolder
    {
        public TextView FlightSummarySection { get; set; }

        /// <summary>
        /// These three views get both bound text and a bound text colour, the colour going through
        /// TsatColor, CtotColor and TobtColor.
        /// </summary>
        private TextView _tsatValue;
        private TextView _ctotValue;
        private TextView _tobtValue;

        private TextView _capacityValue;
        private MaterialButton _crewActionButton;

        /// <summary>
        /// The three REA flags are shared by the IsReaVisible, IsReaInTime and ReaRequested
        /// setters, and each of those setters reads the others' current values before deciding what
        /// to draw.
        /// </summary>
        private bool _isReaInTime;
        /// <summary>
        /// Starts true so the REA text setters are not skipped if their values arrive before
        /// IsReaVisible receives one.
        /// </summary>
        private bool _isReaVisible = true;
        private bool _reaRequested;

        private SvgImageView _reaInfoImage;
        private TextView _reaText;
        public TextView RegistrationValue { get; set; }
        private TextView _tatLiteral;
        private TextView _tatValue;
        private TextView _blockTimeLiteral;
        private TextView _blockTimeValue;
        private TextView _departureTimeLimitLiteral;
        private TextView _departureTimeLimitValue;
        private TextView _depValue;
        private TextView _arrValue;
        private TextView _schengenYesOrNotValue;
        private TextView _serviceTypeLabel;
        private TextView _serviceTypeValue;
        private TextView _departureLabel;
        private TextView _departureValue;
        private TextView _arrivalLabel;
        private TextView _arrivalValue;
        private TextView _timesSection;
        private TextView _depLabel;
        private TextView _arrLabel;
        private TextView _tsatLabel;
        private TextView _ctotLabel;
        private TextView _tobotLabel;
        private TextView _passengersSection;
        private TextView _capacityLabel;
        private TextView _infantsLabel;
        private TextView _infantsValue;
        private TextView _expectedLabel;
        private TextView _expectedValue;
        private TextView _standByLabel;
        private TextView _standByValue;
        private TextView _aircraftSection;
        private TextView _registrationLabel;
        private TextView _fleetLabel;
        private TextView _fleetValue;
        private TextView _departureDelayLabel;
        private TextView _departureDelayValue;
        private TextView _arrivalDelayLabel;
        private TextView _arrivalDelayValue;
        private TextView _arrivalStandValue;
        private TextView _departureStandValue;

        /// <summary>
        /// Switched between Visible and Gone by IsReaVisible, so when hidden it takes no layout
        /// space, and given a fresh background by SetReaFrameColors.
        /// </summary>
        public ConstraintLayout ReaContainer { get; private set; }

        public ColorStateList TobtColor
        {
            get { return _tobtValue.TextColors; }
            set
            {
                // A missing view or a null colour is ignored and the current text colour stays;
                // CtotColor and TsatColor below follow the same rule.
                if (_tobtValue == null || value == null)
                    return;
                _tobtValue.SetTextColor(value);
            }
        }

        public ColorStateList CtotColor
        {
            get { return _ctotValue.TextColors; }
            set
            {
                if (_ctotValue == null || value == null)
                    return;
                _ctotValue.SetTextColor(value);
            }
        }

        public ColorStateList TsatColor
        {
            get { return _tsatValue.TextColors; }
            set
            {
                if (_tsatValue == null || value == null)
                    return;
                _tsatValue.SetTextColor(value);
            }
        }

        public bool IsReaVisible
        {
            get { return _isReaVisible; }
            set
            {
                _isReaVisible = value;
                // Only visibility changes here. Text and colours keep whatever the other REA
                // setters last wrote, and those setters return early while the strip is hidden, so
                // showing it again does not redraw them.
                ReaContainer.Visibility = !_isReaVisible ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public bool IsReaInTime
        {
            get { return _isReaInTime; }
            set
            {
                // The value is stored even when no text is written, so ReaRequested can later
                // replay it when the request is cleared.
                _isReaInTime = value;
                // A requested REA keeps its requested message and a hidden strip is left alone.
                // This setter never recolours the frame; only ReaRequested calls
                // SetReaFrameColors.
                if (_reaRequested || !_isReaVisible)
                    return;

                // Each resource pair must have its bold part occurring inside the full message,
                // because SetAttributedText locates the bold part by searching the message.
                if (_isReaInTime)
                    SetAttributedText(AppResources.REA_Available, AppResources.REA_Available_bold_text);
                else
                    SetAttributedText(AppResources.REA_Not_Available, AppResources.REA_Not_Available_bold_text);
            }
        }

        /// <summary>
        /// Setting this to true replaces the text with the "requested" message and recolours the
        /// frame. Setting it back to false restores the availability text and the normal colours.
        /// </summary>
        public bool ReaRequested
        {
            get { return _reaRequested; }
            set
            {
                // Stored before the visibility check, so SetReaFrameColors, which reads
                // ReaRequested, always sees the new value.
                _reaRequested = value;
                if (!_isReaVisible)
                    return;

                if (!_reaRequested)
                {
                    // Re-runs the IsReaInTime setter with its stored value; since _reaRequested is
                    // now false it writes the available or not-available text instead of returning
                    // early.
                    IsReaInTime = _isReaInTime;
                    SetReaFrameColors();
                    return;
                }


                // Replaces the text whatever IsReaInTime holds; SetReaFrameColors then chooses the
                // requested colours because _reaRequested is already true.
                SetAttributedText(AppResources.REA_Requested, AppResources.REA_Requested_bold_text);
                SetReaFrameColors();
            }
        }

        public FlightExtendedTechnical FlightTechnical {
            get
            {
                return _flightTechnical;
            }
            set
            {
                // On null the field is cleared but the views keep the text written for the
                // previous entity.
                _flightTechnical = value;
                if (_flightTechnical == null)
                    return;

                // Departure and arrival times are also bound directly below; delays and stands get
                // their text only here, so they change only when the Entity binding pushes a value
                // into this setter.
                _depValue.Text = _flightTechnical.FormattedDepartureTimes;
                _arrValue.Text = _flightTechnical.FormattedArrivalTimes;
                _departureDelayValue.Text = _flightTechnical.FormattedDepartureFlightDelays;
                _arrivalDelayValue.Text = _flightTechnical.FormattedArrivalFlightDelays;
                _arrivalStandValue.Text = _flightTechnical.FormattedArrivalStand;
                _departureStandValue.Text = _flightTechnical.FormattedDepartureStand;
            }
        }

        FlightExtendedTechnical _flightTechnical;

        public TechnicalFlightViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            // FindViews must run first, because SetTexts, SetUpViews and every binding dereference
            // the fields it fills.
            FindViews(itemView);
            SetTexts();
            SetUpViews();

            // DelayBind postpones this block until the holder gets a data context, so the bindings
            // are created against the model assigned to the row.
            this.DelayBind(() =>
            {
                var bindingSet = this.CreateBindingSet<TechnicalFlightViewHolder, ActivityFlightModel>();

                // The converter receives a two-element array of localised Schengen texts and picks
                // one of them from the IsSchengen value.
                bindingSet.Bind(_schengenYesOrNotValue).For(v => v.Text).To(vm => vm.Entity.IsSchengen).WithConversion<BoolToToggleParameterConverter>(new string[] { AppResources.Calendar_Activity_Flight_Page_Details_Schengen_True, AppResources.Calendar_Activity_Flight_Page_Details_Schengen_False });
                bindingSet.Bind(_serviceTypeValue).For(v => v.Text).To(vm => vm.Entity.FormattedFlightServiceType);

                // The format string renders the zone offset's sign, hours and minutes. For example,
                // an offset of 2:00 shows as "+2:00" and one of -3:30 as "-3:30".
                bindingSet.Bind(_departureValue).For(v => v.Text).To(vm => vm.Entity.DepartureAirport.TimeZoneOffset).WithConversion<TimespanToStringFormatConverter>(@"{1}{0:h\:mm}");
                bindingSet.Bind(_arrivalValue).For(v => v.Text).To(vm => vm.Entity.ArrivalAirport.TimeZoneOffset).WithConversion<TimespanToStringFormatConverter>(@"{1}{0:h\:mm}");

                bindingSet.Bind(_depValue).For(v => v.Text).To(vm => vm.Entity.FormattedDepartureTimes);
                bindingSet.Bind(_arrValue).For(v => v.Text).To(vm => vm.Entity.FormattedArrivalTimes);

                // TSAT, CTOT and TOBT texts come from properties on the model itself rather than
                // on Entity.
                bindingSet.Bind(_tsatValue).For(v => v.Text).To(vm => vm.FormatedTsat);
                bindingSet.Bind(_ctotValue).For(v => v.Text).To(vm => vm.FormatedCtot);
                bindingSet.Bind(_tobtValue).For(v => v.Text).To(vm => vm.FormatedTobt);

                // Each "new" flag picks one of two fixed colours through the same converter, and
                // the result goes through the null-checking colour setters rather than straight to
                // the view.
                bindingSet.Bind(this).For(v => v.TobtColor).To(vm => vm.IsNewTobt).WithConversion<BoolToToggleParameterConverter>(new ColorStateList[] { ColorStateList.ValueOf("#0DA398".ToColor()), ColorStateList.ValueOf("#747474".ToColor()) });
                bindingSet.Bind(this).For(v => v.CtotColor).To(vm => vm.IsNewCtot).WithConversion<BoolToToggleParameterConverter>(new ColorStateList[] { ColorStateList.ValueOf("#0DA398".ToColor()), ColorStateList.ValueOf("#747474".ToColor()) });
                bindingSet.Bind(this).For(v => v.TsatColor).To(vm => vm.IsNewTsat).WithConversion<BoolToToggleParameterConverter>(new ColorStateList[] { ColorStateList.ValueOf("#0DA398".ToColor()), ColorStateList.ValueOf("#747474".ToColor()) });

                bindingSet.Bind(_capacityValue).For(v => v.Text).To(vm => vm.Entity.Aircraft.Capacity);
                bindingSet.Bind(_infantsValue).For(v => v.Text).To(vm => vm.Entity.Paxs.Baby);
                bindingSet.Bind(_expectedValue).For(v => v.Text).To(vm => vm.Entity.Paxs.Expected);
                bindingSet.Bind(_standByValue).For(v => v.Text).To(vm => vm.Entity.Paxs.StandBy);
                bindingSet.Bind(RegistrationValue).For(v => v.Text).To(vm => vm.Entity.Aircraft.AircraftRegistrationId);
                bindingSet.Bind(_fleetValue).For(v => v.Text).To(vm => vm.Entity.Aircraft.Type.IataCode);

                // These bindings drive the REA setters, so the final strip depends on arrival
                // order. For example, if IsReaVisible is false when ReaRequested becomes true,
                // that setter returns early, and when IsReaVisible later becomes true the strip
                // reappears with its earlier text.
                bindingSet.Bind(this).For(v => v.IsReaVisible).To(vm => vm.IsREAVisible);
                bindingSet.Bind(this).For(v => v.IsReaInTime).To(vm => vm.IsREAInTime);
                bindingSet.Bind(this).For(v => v.ReaRequested).To(vm => vm.ReaRequested);
                // Binding the whole Entity feeds the FlightTechnical setter, which fills the delay
                // and stand views that have no binding of their own.
                bindingSet.Bind(this).For(v => v.FlightTechnical).To(vm => vm.Entity);

                bindingSet.Bind(_tatValue).For(v => v.Text).To(vm => vm.Entity.FormattedTurnAroundTime);
                bindingSet.Bind(_blockTimeValue).For(v => v.Text).To(vm => vm.Entity.FormattedBlockTime);

                bindingSet.Bind(_departureTimeLimitValue).For(v => v.Text).To(vm => vm.Entity.FormattedDepartureTimeLimit);

                // Apply creates the bindings and pushes the current model values into the views
                // and the custom setters.
                bindingSet.Apply();

            });

        }

        private void FindViews(View view)
        {
            // Each id must exist in the inflated layout. A missing id leaves a null field, which
            // SetTexts, SetUpViews or the REA setters dereference without a check.
            _tatLiteral = view.FindViewById<TextView>(Resource.Id.flight_tat_literal);
            _tatValue = view.FindViewById<TextView>(Resource.Id.flight_tat_value);

            _blockTimeLiteral = view.FindViewById<TextView>(Resource.Id.flight_block_time_literal);
            _blockTimeValue = view.FindViewById<TextView>(Resource.Id.flight_block_time_value);

            _departureTimeLimitLiteral = view.FindViewById<TextView>(Resource.Id.flight_depart_time_limit_literal);
            _departureTimeLimitValue = view.FindViewById<TextView>(Resource.Id.flight_depart_time_limit_value);

            // ReaContainer, _reaInfoImage and _reaText together form the REA strip that
            // IsReaVisible hides and SetReaFrameColors recolours.
            ReaContainer = view.FindViewById<ConstraintLayout>(Resource.Id.cons_rea_container);
            _reaInfoImage = view.FindViewById<SvgImageView>(Resource.Id.img_flight_rea_info_icon);
            _reaText = view.FindViewById<TextView>(Resource.Id.txt_flight_rea_info);

            _crewActionButton = view.FindViewById<MaterialButton>(Resource.Id.crew_action_button);

            FlightSummarySection = view.FindViewById<TextView>(Resource.Id.flight_summary_section);

            _tsatValue = view.FindViewById<TextView>(Resource.Id.flight_tsat_value);
            _ctotValue = view.FindViewById<TextView>(Resource.Id.flight_ctot_value);
            _tobtValue = view.FindViewById<TextView>(Resource.Id.flight_tobt_value);

            _depValue = view.FindViewById<TextView>(Resource.Id.flight_dep_value);
            _arrValue = view.FindViewById<TextView>(Resource.Id.flight_arr_value);

            _serviceTypeLabel = view.FindViewById<TextView>(Resource.Id.flight_service_type_label);
            _schengenYesOrNotValue = view.FindViewById<TextView>(Resource.Id.flight_schengen_yes_or_not_value);
            _serviceTypeValue = view.FindViewById<TextView>(Resource.Id.flight_service_type_value);

            _departureLabel = view.FindViewById<TextView>(Resource.Id.flight_departure_label);
            _departureValue = view.FindViewById<TextView>(Resource.Id.flight_departure_value);

            _arrivalLabel = view.FindViewById<TextView>(Resource.Id.flight_arrival_label);
            _arrivalValue = view.FindViewById<TextView>(Resource.Id.flight_arrival_value);

            _timesSection = view.FindViewById<TextView>(Resource.Id.flight_times_section);

            _depLabel = view.FindViewById<TextView>(Resource.Id.flight_dep_label);
            _arrLabel = view.FindViewById<TextView>(Resource.Id.flight_arr_label);

            _tsatLabel = view.FindViewById<TextView>(Resource.Id.flight_tsat_label);
            _ctotLabel = view.FindViewById<TextView>(Resource.Id.flight_ctot_label);
            _tobotLabel = view.FindViewById<TextView>(Resource.Id.flight_tobt_label);

            _passengersSection = view.FindViewById<TextView>(Resource.Id.flight_passengers_section);

            _capacityLabel = view.FindViewById<TextView>(Resource.Id.flight_capacity_label);
            _capacityValue = view.FindViewById<TextView>(Resource.Id.flight_capacity_value);

            _fleetValue = view.FindViewById<TextView>(Resource.Id.flight_fleet_value);
            _fleetLabel = view.FindViewById<TextView>(Resource.Id.flight_fleet_label);
            RegistrationValue = view.FindViewById<TextView>(Resource.Id.flight_registration_value);
            _registrationLabel = view.FindViewById<TextView>(Resource.Id.flight_registration_label);

            _aircraftSection = view.FindViewById<TextView>(Resource.Id.flight_aircraft_section);

            _standByLabel = view.FindViewById<TextView>(Resource.Id.flight_stand_by_label);
            _standByValue = view.FindViewById<TextView>(Resource.Id.flight_standby_value);

            _expectedValue = view.FindViewById<TextView>(Resource.Id.flight_expected_value);
            _expectedLabel = view.FindViewById<TextView>(Resource.Id.flight_expected_label);

            _infantsValue = view.FindViewById<TextView>(Resource.Id.flight_infants_value);
            _infantsLabel = view.FindViewById<TextView>(Resource.Id.flight_infants_label);

            _departureDelayLabel = view.FindViewById<TextView>(Resource.Id.flight_departure_delay_label);
            _departureDelayValue = view.FindViewById<TextView>(Resource.Id.flight_departure_delay_value);
            _arrivalDelayLabel = view.FindViewById<TextView>(Resource.Id.flight_arrival_delay_label);
            _arrivalDelayValue = view.FindViewById<TextView>(Resource.Id.flight_arrival_delay_value);

            _arrivalStandValue = view.FindViewById<TextView>(Resource.Id.flight_arrival_stand_value);
            _departureStandValue = view.FindViewById<TextView>(Resource.Id.flight_departure_stand_value);

        }

        private void SetTexts()
        {

            // Labels are written once at construction; when the holder is reused for another
            // flight only the bound values change.
            _crewActionButton.Text = AppResources.Calendar_Activity_Flight_Page_Crew_Button_Text;
            _serviceTypeLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_ServiceType;

            _departureLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_DepLabel;
            _arrivalLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_ArrLabel;

            // The section title is a format string whose first argument is the description of the
            // calendar's configured time zone, read once here, so a later change of that setting
            // does not reach existing holders.
            _timesSection.Text = string.Format(AppResources.Calendar_Activity_Flight_Page_Times_SectionLabel, WelsaLin.Domain.Calendar.ValueObject.Settings.CalendarSettings.TimeZone.GetDescription());
            _depLabel.Text = AppResources.Calendar_Activity_Flight_Page_Times_DepLabel;
            _arrLabel.Text = AppResources.Calendar_Activity_Flight_Page_Times_ArrLabel;

            _tsatLabel.Text = AppResources.Calendar_Activity_Flight_Page_Times_TsatLabel;
            _ctotLabel.Text = AppResources.Calendar_Activity_Flight_Page_Times_CtotLabel;
            _tobotLabel.Text = AppResources.Calendar_Activity_Flight_Page_Times_TobtLabel;

            _passengersSection.Text = AppResources.Calendar_Activity_Flight_Page_Passengers_SectionLabel;

            _capacityLabel.Text = AppResources.Calendar_Activity_Flight_Page_Passengers_CapacityLabel;
            _infantsLabel.Text = AppResources.Calendar_Activity_Flight_Page_Passengers_InfantsLabel;
            _expectedLabel.Text = AppResources.Calendar_Activity_Flight_Page_Passengers_ExpectedLabel;
            _standByLabel.Text = AppResources.Calendar_Activity_Flight_Page_Passengers_StandByLabel;

            _aircraftSection.Text = AppResources.Calendar_Activity_Flight_Page_Aircraft_SectionLabel;
            _registrationLabel.Text = AppResources.Calendar_Activity_Flight_Page_Aircraft_RegistrationLabel;
            _fleetLabel.Text = AppResources.Calendar_Activity_Flight_Page_Aircraft_FleetLabel;

            _departureTimeLimitLiteral.Text = AppResources.Calendar_Activity_Flight_Page_Times_DepLimitSheduled;
        }

        private void SetUpViews()
        {
            // The command runs only when BindingAdapter is a FlightsAdapter, otherwise the
            // null-conditional skips it. The hard cast requires DataContext to be an
            // ActivityFlightModel or null, or the click throws InvalidCastException.
            _crewActionButton.Click += (o, args) => { (BindingAdapter as FlightsAdapter)?.NavigateToCrewsCommand.Execute((ActivityFlightModel)DataContext); };
        }

        /// <summary>
        /// Called from ReaRequested, which picks the requested or normal colours from its current
        /// value. The alpha is set on the drawable, so the container background is
        /// almost fully transparent.
        /// </summary>
        private void SetReaFrameColors()
        {
            // A new GradientDrawable is built on every call, so the background is replaced rather
            // than mutated; alpha 10 on the 0 to 255 scale is about 4 percent.
            var drawable = new GradientDrawable();
            drawable.SetAlpha(10);
            drawable.SetColor(Color.ParseColor(ReaRequested ? "#05803A" : "#DBF1F0"));
            ReaContainer.Background = drawable;

            // Text and icon share one colour, which matches the frame colour in the requested
            // state.
            _reaText.SetTextColor(Color.ParseColor(ReaRequested ? "#05803A" : "#0DA398"));
            _reaInfoImage.SetColorFilter(Color.ParseColor(ReaRequested ? "#05803A" : "#0DA398"));
        }

        private void SetAttributedText(string text,string boldText)
        {
            SpannableString spannable = new SpannableString(text);
            
            // The ordinal search finds only the first exact occurrence of boldText. If it is
            // absent, start is -1 and SetSpan rejects the negative range, so boldText must be a
            // substring of text.
            int start = text.IndexOf(boldText, System.StringComparison.Ordinal);
            // For text "Slot ready now" and boldText "ready", start is 5 and end is 10, so
            // characters 5 through 9 become bold.
            int end = start + boldText.Length;

            // ExclusiveExclusive keeps the bold style from spreading to text inserted at either
            // edge of the span.
            spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, end, SpanTypes.ExclusiveExclusive);

            // The Spannable buffer type keeps the span attached, so the bold part stays styled in
            // the view.
            _reaText.SetText(spannable, TextView.BufferType.Spannable);
        }

    }
}
