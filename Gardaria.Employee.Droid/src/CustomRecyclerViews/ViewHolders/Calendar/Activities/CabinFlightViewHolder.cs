/*
 * Shows one cabin crew flight as a row in an MvvmCross recycler list. The constructor first looks
 * up every child view by resource id, then fills the fixed label texts from localized resources,
 * then attaches click handlers that forward to commands on the owning FlightsAdapter, and finally
 * registers bindings to an ActivityFlightModel. Most values reach the screen through those
 * bindings. The FlightExtended property setter also writes times, delays and stands straight into
 * text views and enables or disables the service type button. FindViews must run before every
 * other step, because the later steps all use the fields it assigns.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    /// <summary>
    /// <see cref="MvxRecyclerViewHolder"/> implementation for cabin crew flights.
    /// </summary>
    public class CabinFlightViewHolder : MvxRecyclerViewHolder, IFlightViewHolder
    {
        #region Variables

        // Fields.
        private FlightExtended _flightExtended;
        /// <summary>
        /// These three value views sit behind the TsatColor, CtotColor and TobtColor properties,
        /// which is how the bindings recolor them; FindViews must assign them before any color
        /// binding fires.
        /// </summary>
        private TextView _tsatValue;
        private TextView _ctotValue;
        private TextView _tobtValue;
        private TextView _tatLiteral;
        private TextView _capacityValue;
        /// <summary>
        /// The only action button typed as a plain MaterialButton; SetTexts sets its label and
        /// SetUpViews makes it pass the row's model to the adapter's crew navigation command.
        /// </summary>
        private MaterialButton _crewActionButton; 
        /// <summary>
        /// Turnaround, block time and departure limit values are each filled by their own binding
        /// to a preformatted Entity string.
        /// </summary>
        private TextView _tatValue;
        private TextView _blockTimeValue;
        private TextView _departureTimeLimitValue;
        /// <summary>
        /// Two paths write these views: their own bindings and the FlightExtended setter. Both read
        /// the same Entity properties, so both give the same text.
        /// </summary>
        private TextView _depValue;
        private TextView _arrValue;
        /// <summary>
        /// The binding shows one of two localized strings here, chosen by the converter from
        /// Entity.IsSchengen.
        /// </summary>
        private TextView _schengenYesOrNotValue;
        private TextView _serviceTypeLabel;
        private TextView _serviceTypeValue;
        private TextView _departureLabel;
        /// <summary>
        /// Despite their names, the departure and arrival value views show each airport's time zone
        /// offset, not a time.
        /// </summary>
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
        /// <summary>
        /// The delay views have no binding of their own. Only the FlightExtended setter writes
        /// them, so they change only when the Entity binding pushes a non-null value.
        /// </summary>
        private TextView _departureDelayLabel;
        private TextView _departureDelayValue;
        private TextView _arrivalDelayLabel;
        private TextView _arrivalDelayValue;
        /// <summary>
        /// The stand views are filled the same way as the delays: only by the FlightExtended
        /// setter.
        /// </summary>
        private TextView _arrivalStandValue;
        private TextView _departureStandValue;
        private TextView _blockTimeLiteral;
        /// <summary>
        /// SetTexts gives the departure time limit label its text. The value next to it comes from
        /// a binding.
        /// </summary>
        private TextView _departureTimeLimitLiteral;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the color state list of the tobt value.
        /// </summary>
        public ColorStateList TobtColor
        {
            // Returns the view's current color list, so reading the property reflects whatever the
            // last binding update set.
            get => _tobtValue.TextColors;
            // Target of the IsNewTobt binding. It receives whichever of the two single-color lists
            // the converter picks, and that color applies to the view in every state.
            set
            {
                _tobtValue.SetTextColor(value);
            }
        }

        /// <summary>
        /// Gets or sets the color state list of the ctot value.
        /// </summary>
        public ColorStateList CtotColor
        {
            // Same pattern as TobtColor, driven by IsNewCtot.
            get => _ctotValue.TextColors;
            set
            {
                _ctotValue.SetTextColor(value);
            }
        }

        /// <summary>
        /// Gets or sets the color state list of the tsat value.
        /// </summary>
        public ColorStateList TsatColor
        {
            // Same pattern as TobtColor, driven by IsNewTsat.
            get => _tsatValue.TextColors;
            set
            {
                _tsatValue.SetTextColor(value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="FlightExtended"/>.
        /// </summary>
        public FlightExtended FlightExtended
        {
            // Returns the last value given, including null, so it can differ from what the views
            // still show.
            get => _flightExtended;
            set
            {
                // The value is stored before the null check, so the getter reports null even
                // though the views keep their old content.
                _flightExtended = value;

                // A null entity leaves the texts and the service type button as the previous item
                // set them. A recycled row can therefore keep showing another flight's delays and
                // stands.
                if (_flightExtended == null)
                {
                    return;
                }

                // Flight summary.
                _depValue.Text = _flightExtended.FormattedDepartureTimes;
                _arrValue.Text = _flightExtended.FormattedArrivalTimes;
                // Delays and stands are written only here, never by a binding, so this setter is
                // their sole source.
                _departureDelayValue.Text = _flightExtended.FormattedDepartureFlightDelays;
                _arrivalDelayValue.Text = _flightExtended.FormattedArrivalFlightDelays;
                _arrivalStandValue.Text = _flightExtended.FormattedArrivalStand;
                // After the stands are written, the button is enabled only when ServiceType is
                // exactly one character long. For example, "J" enables it, while "" or "JY"
                // disables it.
                _departureStandValue.Text = _flightExtended.FormattedDepartureStand;

                // The name of the button consists on one letter.
                ServiceTypeActionButton.Enabled = _flightExtended.ServiceType.Length == 1;
            }
        }

        /// <summary>
        /// Gets or sets the flight summary section.
        /// </summary>
        public TextView FlightSummarySection { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="TextView"/> value for the registration.
        /// </summary>
        public TextView RegistrationValue { get; set; }

        /// <summary>
        /// Gets or sets the registration <see cref="SvgImageView"/>.
        /// </summary>
        public SvgImageView RegistrationIcon { get; set; }

        /// <summary>
        /// Gets the section for the buttons.
        /// </summary>
        public ConstraintLayout ReaContainer { get; private set; }

        /// <summary>
        /// Gets or sets the ads language <see cref="TextView"/> label.
        /// </summary>
        public TextView AdsLanguageLabel { get; private set; }

        /// <summary>
        /// Gets or sets the section of the service.
        /// </summary>
        public TextView ServiceSection { get; private set; }

        /// <summary>
        /// Gets or sets the ads language <see cref="TextView"/> value.
        /// </summary>
        public TextView AdsLanguageValue { get; private set; }

        /// <summary>
        /// Gets or sets the landing cards <see cref="TextView"/> label.
        /// </summary>
        public TextView LandingCardsLabel { get; private set; }

        /// <summary>
        /// Gets or sets the landing cards <see cref="TextView"/> value.
        /// </summary>
        public TextView LandingCardsValue { get; private set; }

        /// <summary>
        /// Gets the <see cref="MaterialButtonWithRightIcon"/> for the service type.
        /// </summary>
        public MaterialButtonWithRightIcon ServiceTypeActionButton { get; private set; }

        /// <summary>
        /// Gets or sets the <see cref="MaterialButtonWithRightIcon"/> for the open sph action.
        /// </summary>
        public MaterialButtonWithRightIcon SphActionButton { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CabinFlightViewHolder"/> class.
        /// </summary>
        /// <param name="itemView">View to display.</param>
        /// <param name="context">Binding context.</param>
        public CabinFlightViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            // Must come first: SetTexts, SetUpViews and the bindings all use the fields and
            // properties assigned here.
            FindViews(itemView);
            // The labels are set once, at construction. The row keeps these resource strings until
            // it is recreated.
            SetTexts();
            // The handlers are attached once per holder, not per bound item. Each one reads
            // DataContext when clicked, so a recycled row acts on its current model.
            SetUpViews();
            // DelayBind postpones the block until a data context is set, because the bindings need
            // an ActivityFlightModel to resolve their paths.
            this.DelayBind(() =>
            {
                // Paths are relative to ActivityFlightModel. Entity is its flight; FormatedTsat,
                // IsNewTobt and the other values are taken from the model itself.
                var set = this.CreateBindingSet<CabinFlightViewHolder, ActivityFlightModel>();

                // The two-string array is the converter parameter: one localized string for each
                // state of IsSchengen.
                set.Bind(_schengenYesOrNotValue).For(v => v.Text).To(vm => vm.Entity.IsSchengen).WithConversion<BoolToToggleParameterConverter>(new string[] { AppResources.Calendar_Activity_Flight_Page_Details_Schengen_True, AppResources.Calendar_Activity_Flight_Page_Details_Schengen_False });
                set.Bind(_serviceTypeValue).For(v => v.Text).To(vm => vm.Entity.FormattedFlightServiceType);
                // The offset is shown with its sign, hours and minutes; for example, an offset of
                // three hours renders as "+3:00" and one of -3:30 as "-3:30".
                set.Bind(_departureValue).For(v => v.Text).To(vm => vm.Entity.DepartureAirport.TimeZoneOffset).WithConversion<TimespanToStringFormatConverter>(@"{1}{0:h\:mm}");
                // Arrival uses the same offset format string as departure, so both values show the
                // same layout.
                set.Bind(_arrivalValue).For(v => v.Text).To(vm => vm.Entity.ArrivalAirport.TimeZoneOffset).WithConversion<TimespanToStringFormatConverter>(@"{1}{0:h\:mm}");
                // This binding and the FlightExtended setter both read FormattedDepartureTimes, so
                // either update path leaves the same text.
                set.Bind(_depValue).For(v => v.Text).To(vm => vm.Entity.FormattedDepartureTimes);
                set.Bind(_arrValue).For(v => v.Text).To(vm => vm.Entity.FormattedArrivalTimes);
                // TSAT, CTOT and TOBT texts come from the model, not the Entity, already formatted
                // as strings.
                set.Bind(_tsatValue).For(v => v.Text).To(vm => vm.FormatedTsat);
                set.Bind(_ctotValue).For(v => v.Text).To(vm => vm.FormatedCtot);
                set.Bind(_tobtValue).For(v => v.Text).To(vm => vm.FormatedTobt);
                // The converter parameter is two single-color lists built from hex strings with
                // ToColor. IsNewTobt selects one, and the TobtColor setter applies it.
                set.Bind(this).For(v => v.TobtColor).To(vm => vm.IsNewTobt).WithConversion<BoolToToggleParameterConverter>(new ColorStateList[] { ColorStateList.ValueOf("#0DA398".ToColor()), ColorStateList.ValueOf("#747474".ToColor()) });
                // Same color pair as TOBT, selected by IsNewCtot.
                set.Bind(this).For(v => v.CtotColor).To(vm => vm.IsNewCtot).WithConversion<BoolToToggleParameterConverter>(new ColorStateList[] { ColorStateList.ValueOf("#0DA398".ToColor()), ColorStateList.ValueOf("#747474".ToColor()) });
                // Same color pair again, selected by IsNewTsat.
                set.Bind(this).For(v => v.TsatColor).To(vm => vm.IsNewTsat).WithConversion<BoolToToggleParameterConverter>(new ColorStateList[] { ColorStateList.ValueOf("#0DA398".ToColor()), ColorStateList.ValueOf("#747474".ToColor()) });
                // Capacity and the three passenger counts are bound directly to Text, with no
                // converter.
                set.Bind(_capacityValue).For(v => v.Text).To(vm => vm.Entity.Aircraft.Capacity);
                set.Bind(_infantsValue).For(v => v.Text).To(vm => vm.Entity.Paxs.Baby);
                set.Bind(_expectedValue).For(v => v.Text).To(vm => vm.Entity.Paxs.Expected);
                set.Bind(_standByValue).For(v => v.Text).To(vm => vm.Entity.Paxs.StandBy);
                // RegistrationValue and RegistrationIcon are public properties, but FindViews must
                // still fill them before this point.
                set.Bind(RegistrationValue).For(v => v.Text).To(vm => vm.Entity.Aircraft.AircraftRegistrationId);
                // The icon is shown only while CanShowSpecialRegistrationIcon is true and hidden
                // otherwise. Its click handler opens the special registration pop-up.
                set.Bind(RegistrationIcon).For(v => v.BindVisible()).To(vm => vm.CanShowSpecialRegistrationIcon);
                set.Bind(_fleetValue).For(v => v.Text).To(vm => vm.Entity.Aircraft.Type.IataCode);
                set.Bind(AdsLanguageValue).For(v => v.Text).To(vm => vm.Entity.FormattedLanguages);
                // Landing cards are shown as one of two localized yes/no strings, depending on
                // Entity.LandingCards.
                set.Bind(LandingCardsValue).For(v => v.Text).To(vm => vm.Entity.LandingCards).WithConversion<BoolToToggleParameterConverter>(new string[] { AppResources.Calendar_Activity_Flight_Page_Yes, AppResources.Calendar_Activity_Flight_Page_No });
                // The converter turns Entity.ServiceType into the button's text. The
                // FlightExtended setter separately decides whether the button is enabled.
                set.Bind(ServiceTypeActionButton).For(v => v.Text).To(vm => vm.Entity.ServiceType).WithConversion<ServiceTypeToStringConverter>();
                // Binding the holder's own FlightExtended property to Entity makes its setter run
                // on each Entity change. This is the only route by which delays and stands get
                // refreshed.
                set.Bind(this).For(v => v.FlightExtended).To(vm => vm.Entity);
                // Turnaround, block time and departure limit come preformatted from the Entity.
                set.Bind(_tatValue).For(v => v.Text).To(vm => vm.Entity.FormattedTurnAroundTime);
                set.Bind(_blockTimeValue).For(v => v.Text).To(vm => vm.Entity.FormattedBlockTime);
                set.Bind(_departureTimeLimitValue).For(v => v.Text).To(vm => vm.Entity.FormattedDepartureTimeLimit);

                // Nothing above takes effect until Apply runs. Without it, the row would show only
                // the static labels.
                set.Apply();
            });
        }

        /// <summary>
        /// Gets the <see cref="View"/> controls and initializes the variables.
        /// </summary>
        /// <param name="view"><see cref="View"/> to display.</param>
        private void FindViews(View view)
        {
            // Find pad labels.
            _tatValue = view.FindViewById<TextView>(Resource.Id.tatValueCrew);
            // Every id looked up here must exist in the inflated row layout. FindViewById returns
            // null for a missing id, and the later steps use these fields without checking.
            _blockTimeValue = view.FindViewById<TextView>(Resource.Id.blockTimeValueCrew);
            _departureTimeLimitValue = view.FindViewById<TextView>(Resource.Id.depLimitValueCrew);

            // Find Section.
            ReaContainer = view.FindViewById<ConstraintLayout>(Resource.Id.crew_rea_container);

            // Service section.
            LandingCardsLabel = view.FindViewById<TextView>(Resource.Id.landingCardsLabel);
            // The landing cards and language values are public so the bindings and other code can
            // reach them.
            LandingCardsValue = view.FindViewById<TextView>(Resource.Id.landingCardsValue);
            AdsLanguageValue = view.FindViewById<TextView>(Resource.Id.adsLanguageValueCrew);
            AdsLanguageLabel = view.FindViewById<TextView>(Resource.Id.adsLanguageLabelCrew);
            ServiceSection = view.FindViewById<TextView>(Resource.Id.serviceCrewSvg);

            // Actions section.
            _crewActionButton = view.FindViewById<MaterialButton>(Resource.Id.materialButton_crew);
            // Both action buttons use the custom control that carries a right-hand icon. Their
            // clicks are wired in SetUpViews.
            ServiceTypeActionButton = view.FindViewById<MaterialButtonWithRightIcon>(Resource.Id.serviceTypeActionButton);
            SphActionButton = view.FindViewById<MaterialButtonWithRightIcon>(Resource.Id.sphActionButtonCrew);

            // Flight summary section.
            FlightSummarySection = view.FindViewById<TextView>(Resource.Id.flightSummarySectionCrew);
            // The three schedule value views also serve as color targets through the TsatColor,
            // CtotColor and TobtColor properties.
            _tsatValue = view.FindViewById<TextView>(Resource.Id.tsatValueCrew);
            _ctotValue = view.FindViewById<TextView>(Resource.Id.ctotValueCrew);
            _tobtValue = view.FindViewById<TextView>(Resource.Id.tobtValueCrew);
            _depValue = view.FindViewById<TextView>(Resource.Id.depValueCrew);
            _arrValue = view.FindViewById<TextView>(Resource.Id.arrValueCrew);
            _serviceTypeLabel = view.FindViewById<TextView>(Resource.Id.serviceTypeLabelCrew);
            _schengenYesOrNotValue = view.FindViewById<TextView>(Resource.Id.isSchengenValueCrew);
            _serviceTypeValue = view.FindViewById<TextView>(Resource.Id.serviceTypeValueCrew);
            _departureLabel = view.FindViewById<TextView>(Resource.Id.depLabelUtcCrew);
            // Receives the departure airport's time zone offset through a binding, despite the
            // field's name.
            _departureValue = view.FindViewById<TextView>(Resource.Id.depValueUtcCrew);
            _arrivalLabel = view.FindViewById<TextView>(Resource.Id.arrLabelUtcCrew);
            _arrivalValue = view.FindViewById<TextView>(Resource.Id.arrValueUtcCrew);
            _timesSection = view.FindViewById<TextView>(Resource.Id.timesSectionCrew);
            _depLabel = view.FindViewById<TextView>(Resource.Id.depLabelCrew);
            _arrLabel = view.FindViewById<TextView>(Resource.Id.arrLabelCrew);
            _tsatLabel = view.FindViewById<TextView>(Resource.Id.tsatLabelCrew);
            _ctotLabel = view.FindViewById<TextView>(Resource.Id.ctotLabelCrew);
            _tobotLabel = view.FindViewById<TextView>(Resource.Id.tobtLabelCrew);
            _passengersSection = view.FindViewById<TextView>(Resource.Id.passengersSectionCrew);
            _capacityLabel = view.FindViewById<TextView>(Resource.Id.capacityLabelCrew);
            _capacityValue = view.FindViewById<TextView>(Resource.Id.capacityValueCrew);
            _fleetValue = view.FindViewById<TextView>(Resource.Id.fleetValueCrew);
            _fleetLabel = view.FindViewById<TextView>(Resource.Id.fleetLabelCrew);
            // The registration value and icon are stored in public properties rather than private
            // fields, and the bindings use them in the same way.
            RegistrationValue = view.FindViewById<TextView>(Resource.Id.registrationValueCrew);
            RegistrationIcon = view.FindViewById<SvgImageView>(Resource.Id.registrationIconCrew);
            _registrationLabel = view.FindViewById<TextView>(Resource.Id.registrationLabelsCrew);
            _aircraftSection = view.FindViewById<TextView>(Resource.Id.aircraftSectionCrew);
            _standByLabel = view.FindViewById<TextView>(Resource.Id.standByLabelCrew);
            _standByValue = view.FindViewById<TextView>(Resource.Id.standByValueCrew);
            _expectedValue = view.FindViewById<TextView>(Resource.Id.expectedValueCrew);
            _expectedLabel = view.FindViewById<TextView>(Resource.Id.expectedLabelCrew);
            _infantsValue = view.FindViewById<TextView>(Resource.Id.infantsValueCrew);
            _infantsLabel = view.FindViewById<TextView>(Resource.Id.infantsLabelCrew);
            _departureDelayLabel = view.FindViewById<TextView>(Resource.Id.depDelayLabelCrew);
            _departureDelayValue = view.FindViewById<TextView>(Resource.Id.depDelayValueCrew);
            _arrivalDelayLabel = view.FindViewById<TextView>(Resource.Id.arrDelayLabelCrew);
            _arrivalDelayValue = view.FindViewById<TextView>(Resource.Id.arrDelayValueCrew);
            // The stand views found here are written only by the FlightExtended setter.
            _arrivalStandValue = view.FindViewById<TextView>(Resource.Id.arrStandValueCrew);
            _departureStandValue = view.FindViewById<TextView>(Resource.Id.depStandValueCrew);

            // The departure limit and block time views are looked up together at the end of the
            // method.
            _departureTimeLimitLiteral = view.FindViewById<TextView>(Resource.Id.depLimitLabelCrew);
            _departureTimeLimitValue = view.FindViewById<TextView>(Resource.Id.depLimitValueCrew);

            _blockTimeLiteral = view.FindViewById<TextView>(Resource.Id.blockTimeLabelCrew);
            _blockTimeValue = view.FindViewById<TextView>(Resource.Id.blockTimeValueCrew);
        }

        /// <summary>
        /// Sets the texts of the <see cref="TextView"/> fields (labels).
        /// </summary>
        private void SetTexts()
        {
            // Every text set in this method comes from AppResources, so it follows the app's
            // localization when the holder is created.
            _crewActionButton.Text = AppResources.Calendar_Activity_Flight_Page_Crew_Button_Text;
            ServiceSection.Text = AppResources.Calendar_Activity_Flight_Page_Service_SectionLabel;
            AdsLanguageLabel.Text = AppResources.Calendar_Activity_Flight_Page_Service_LanguageLabel;
            LandingCardsLabel.Text = AppResources.Calendar_Activity_Flight_Page_Service_LandingCardsLabel;
            _serviceTypeLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_ServiceType;
            _departureLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_DepLabel;
            _arrivalLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_ArrLabel;
            // The section title is a format string filled with the description of the configured
            // calendar time zone. It is read once here, so a later change to that setting does not
            // reach this row.
            _timesSection.Text = string.Format(AppResources.Calendar_Activity_Flight_Page_Times_SectionLabel, CalendarSettings.TimeZone.GetDescription());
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
            _crewActionButton.Text = AppResources.Calendar_Activity_Flight_Page_Crew_Button_Text;
            _serviceTypeLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_ServiceType;
            _departureLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_DepLabel;
            _arrivalLabel.Text = AppResources.Calendar_Activity_Flight_Page_Details_ArrLabel;
            // The departure limit label is the last text set. Its value comes from the
            // FormattedDepartureTimeLimit binding.
            _departureTimeLimitLiteral.Text = AppResources.Calendar_Activity_Flight_Page_Times_DepLimitSheduled;
        }

        /// <summary>
        /// Configures the <see cref="View"/>s.
        /// </summary>
        private void SetUpViews()
        {
            // Each handler looks up the adapter at click time. If BindingAdapter is not a
            // FlightsAdapter, the click does nothing.
            _crewActionButton.Click += (o, args) =>
            {
                (BindingAdapter as FlightsAdapter)?.NavigateToCrewsCommand.Execute((ActivityFlightModel)DataContext);
            };
            // Opens the service type pop-up for this row's model. A click only arrives while the
            // FlightExtended setter has the button enabled.
            ServiceTypeActionButton.Click += (o, args) =>
            {
                (BindingAdapter as FlightsAdapter)?.OpenServiceTypePopUpCommand.Execute((ActivityFlightModel)DataContext);
            };
            // Unlike the other handlers, this command runs without a parameter, so it gets no row
            // model.
            SphActionButton.Click += (o, args) =>
            {
                (BindingAdapter as FlightsAdapter)?.OpenSphPopUpCommand.Execute();
            };
            // Passes this row's model to the adapter so the pop-up can describe its special
            // registration. The icon can only be tapped while the visibility binding shows it.
            RegistrationIcon.Click += (object o, EventArgs args) =>
            {
                (BindingAdapter as FlightsAdapter)?.OpenSpecialRegistrationPopUpCommand.Execute((ActivityFlightModel)DataContext);
            };
        }
    }
}
