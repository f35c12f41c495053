/*
 * Runs the search-flight step of a standby request. Prepare receives the shared
 * StandbyRequestBuilderModel, registers this view model in it and sets its TravelType, and
 * InitializeAsync then loads user data, default dates and standby counts in the background.
 * Commands open the origin and destination pickers and the calendar. Their results go through
 * private setters that raise notifications for the derived display properties and for
 * IsSearchButtonEnabled. GoSearchFlights writes the selection back into the same builder instance
 * and passes it on to outbound flight selection.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.Models.Travels.Calendar;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsSearchFlightViewModel
        : BaseStaffViewModel, ITravelsSearchFlightViewModel, IMvxViewModel<StandbyRequestBuilderModel, StandbyRequestBuilderModel>
    {
        private readonly IManagementTravels _managementTravels;
        private readonly ITravelsConverter _travelsConverter;

        /// <summary>
        /// Always assign through SelectedOriginAirport rather than this field, because the setter
        /// raises the notifications the bound origin labels, visibility flags and search button
        /// depend on.
        /// </summary>
        private ResponseAirportsDto _selectedOriginAirport;
        private ResponseAirportsDto SelectedOriginAirport
        {
            get => _selectedOriginAirport;
            set
            {
                _selectedOriginAirport = value;
                RaisePropertiesChanged(nameof(OriginIata), nameof(OriginName), nameof(IsOriginSelected), nameof(IsNotOriginSelected), nameof(IsSearchButtonEnabled));
            }
        }

        /// <summary>
        /// Same notification rule as the origin: assign through SelectedDestinationAirport so
        /// destination labels and the search button refresh.
        /// </summary>
        private ResponseAirportsDto _selectedDestinationAirport;
        private ResponseAirportsDto SelectedDestinationAirport
        {
            get => _selectedDestinationAirport;
            set
            {
                _selectedDestinationAirport = value;
                RaisePropertiesChanged(nameof(DestinationIata), nameof(DestinationName), nameof(IsDestinationSelected), nameof(IsNotDestinationSelected), nameof(IsSearchButtonEnabled));
            }
        }

        /// <summary>
        /// Only the private setter raises DepartureDate and IsSearchButtonEnabled, so writes to
        /// this field bypass the view.
        /// </summary>
        private System.DateTime? _selectedDepartureDate;

        private System.DateTime? SelectedDepartureDate
        {
            get => _selectedDepartureDate;
            set
            {
                _selectedDepartureDate = value;
                RaisePropertiesChanged(nameof(DepartureDate), nameof(IsSearchButtonEnabled));
            }
        }

        private System.DateTime? _selectedReturnDate;

        private System.DateTime? SelectedReturnDate
        {
            get => _selectedReturnDate;
            set
            {
                _selectedReturnDate = value;
                RaisePropertiesChanged(nameof(ReturnDate), nameof(IsSearchButtonEnabled));
            }
        }

        private bool _isRoundTrip;

        /// <summary>
        /// SetProperty notifies only IsRoundTrip, so IsSearchButtonEnabled is raised separately
        /// because its result depends on the trip type.
        /// </summary>
        public bool IsRoundTrip
        {
            get => _isRoundTrip;
            set
            {
                SetProperty(ref _isRoundTrip, value);
                RaisePropertyChanged(nameof(IsSearchButtonEnabled));
            }
        }

        private bool _havePriorityStandbys;

        public bool HavePriorityStandbys
        {
            get => _havePriorityStandbys;
            protected set => SetProperty(ref _havePriorityStandbys, value);
        }

        public string OriginIata => SelectedOriginAirport?.Id;

        public string OriginName => SelectedOriginAirport?.Name;

        public bool IsOriginSelected => SelectedOriginAirport != null;

        public bool IsNotOriginSelected => !IsOriginSelected;

        public string DestinationIata => SelectedDestinationAirport?.Id;

        public string DestinationName => SelectedDestinationAirport?.Name;

        public bool IsDestinationSelected => SelectedDestinationAirport != null;

        public bool IsNotDestinationSelected => !IsDestinationSelected;

        /// <summary>
        /// Both airports and a departure date are required, and a return date only for round trips.
        /// For example, with both airports and a departure date set and no return date, this is
        /// true for one-way and false for round trip.
        /// </summary>
        public bool IsSearchButtonEnabled =>
            SelectedOriginAirport != null
            && SelectedDestinationAirport != null
            && SelectedDepartureDate.HasValue
            && (IsRoundTrip
                    ? SelectedReturnDate.HasValue
                    : true);

        private bool _selectOptionsSection;

        public bool SelectOptionsSection
        {
            get => _selectOptionsSection;
            protected set => SetProperty(ref _selectOptionsSection, value);
        }

        private string _userDisplayName;

        public string UserDisplayName
        {
            get => _userDisplayName;
            protected set => SetProperty(ref _userDisplayName, value);
        }

        private string _todayDate;

        public string TodayDate
        {
            get => _todayDate;
            set => SetProperty(ref _todayDate, value);
        }

        private string _remainingPriorityStandbys;

        public string RemainingPriorityStandbys
        {
            get => _remainingPriorityStandbys;
            protected set => SetProperty(ref _remainingPriorityStandbys, value);
        }

        private string _remainingStandardStandbys;

        public string RemainingStandardStandbys
        {
            get => _remainingStandardStandbys;
            protected set => SetProperty(ref _remainingStandardStandbys, value);
        }

        /// <summary>
        /// Formatted as dd/MM/yyyy from the backing field, and null while no date is chosen.
        /// </summary>
        public string DepartureDate => _selectedDepartureDate?.ToString("dd/MM/yyyy");

        public string ReturnDate => _selectedReturnDate?.ToString("dd/MM/yyyy");

        /// <summary>
        /// Reads and writes through _inputParameter, so this needs Prepare to have run first, or it
        /// throws on a null reference.
        /// </summary>
        public ResponseUserDto InputParameterUserData
        {
            get => _inputParameter.UserData;
            set
            {
                _inputParameter.UserData = value;
                RaisePropertyChanged(nameof(InputParameterUserData));
            }
        }

        private List<ResponseAirportsDto> _originAirports;

        /// <summary>
        /// The builder instance is shared with the other request steps and mutated in place here;
        /// Prepare assigns the field without notification.
        /// </summary>
        private StandbyRequestBuilderModel _inputParameter;
        public StandbyRequestBuilderModel InputParameter
        {
            get => _inputParameter;
            protected set => SetProperty(ref _inputParameter, value);
        }

        /// <summary>
        /// Each read of an expression-bodied command property builds a new command instance with
        /// its own CanExecute check.
        /// </summary>
        public IMvxCommand CmdOneWayTrip => new MvxCommand(SetOneWayTrip, () => !IsBusy);

        public IMvxCommand CmdRoundTrip => new MvxCommand(SetRoundTrip, () => !IsBusy);

        public IMvxAsyncCommand CmdSelectOrigin => new MvxAsyncCommand(GoSelectOrigin);

        /// <summary>
        /// Destination choice is only offered once an origin is set, because the destination picker
        /// is given the origin to look up reachable airports.
        /// </summary>
        public IMvxAsyncCommand CmdSelectDestination => new MvxAsyncCommand(GoSelectDestination, () => !IsBusy && SelectedOriginAirport != null);

        public IMvxAsyncCommand CmdSwitchOriginAndDestination => new MvxAsyncCommand(SwitchOriginAndDestination, () => !IsBusy);

        public IMvxAsyncCommand CmdSelectDepartureDate => new MvxAsyncCommand(GoSelectDates, () => !IsBusy);

        /// <summary>
        /// Departure and return both open the same calendar, which returns both dates at once.
        /// </summary>
        public IMvxAsyncCommand CmdSelectReturnDate => new MvxAsyncCommand(GoSelectDates, () => !IsBusy);

        public IMvxAsyncCommand CmdSearchFlights => new MvxAsyncCommand(GoSearchFlights, () => !IsBusy);

        public MvxNotifyTask LoadDataTask
        {
            get; set;
        }

        /// <summary>
        /// Dependencies come from the MvvmCross IoC container, so both interfaces must be
        /// registered before this view model is created.
        /// </summary>
        public TravelsSearchFlightViewModel()
        {
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
            _travelsConverter = Mvx.IoCProvider.Resolve<ITravelsConverter>();
        }

        /// <summary>
        /// Maps IsPrioritary to TravelType before storing the builder, so later steps read a
        /// consistent travel type.
        /// </summary>
        public void Prepare(StandbyRequestBuilderModel parameter)
        {
            parameter.ViewModels.Add(this);
            parameter.TravelType = parameter.IsPrioritary ? TravelType.Prioritary : TravelType.Standby;
            _inputParameter = parameter;
        }

        public override Task InitializeAsync()
        {
            // Wrapping the load in MvxNotifyTask lets InitializeAsync return at once, while the
            // view can bind to LoadDataTask for its state.
            LoadDataTask = MvxNotifyTask.Create(TryLoadData);
            return Task.CompletedTask;
        }

        private async Task TryLoadData()
        {
            await TryRun(async () =>
            {
                ResponseUserDto userData = new ResponseUserDto();
                // Resets the shared navigation stack. The destination picker adds itself to it in
                // Prepare and removes itself on close, so it has to exist before any picker opens.
                OriginDestinationModel.NavigationStack = new List<IMvxViewModel>();

                TodayDate = DateTime.Now.ToString("dd/MM/yyyy");
                // When editing a booking, its stored dates, trip type, airports and user data are
                // restored. A new request starts from today's date with the user converted from
                // staff data.
                SelectedDepartureDate = InputParameter.IsEditingBooking ? InputParameter.DepartureDate : DateTime.Today;

                if (InputParameter.IsEditingBooking)
                {
                    IsRoundTrip = InputParameter.FlightType == FlightType.Return;
                    if (IsRoundTrip)
                    {
                        SelectedReturnDate = InputParameter.ReturnDate;
                    }

                    _originAirports = InputParameter.UserData.AirportsOrigin.ToList();

                    UserDisplayName = $"{InputParameter.UserData.Nombre} {InputParameter.UserData.Apellidos}";
                    userData = InputParameter.UserData;
                    SelectedOriginAirport = InputParameter.OriginAirport;
                    SelectedDestinationAirport = InputParameter.DestinationAirport;
                }
                else
                {
                    // For a new request that is already a round trip, the return date defaults to
                    // the departure date, which is today.
                    if (IsRoundTrip)
                    {
                        SelectedReturnDate = SelectedDepartureDate;
                    }

                    // Returning here skips the user and standby loading, which leaves
                    // _originAirports null, so GoSelectOrigin then does nothing.
                    if (!CanPerformApiOperation())
                    {
                        return;
                    }

                    userData = _travelsConverter.ConvertUserToDtoResponseUserDto(User.StaffData);
                    _originAirports = userData.AirportsOrigin.ToList();
                    UserDisplayName = $"{userData.Nombre} {userData.Apellidos}";
                }

                // Standby counts are fetched on both paths and shown as strings. For example,
                // AvailablePriorityStandBy 0 gives "0" and HavePriorityStandbys false.
                var standbyInfo = await _managementTravels.GetStandbyInfo();
                RemainingPriorityStandbys = standbyInfo.AvailablePriorityStandBy.ToString();
                HavePriorityStandbys = standbyInfo.AvailablePriorityStandBy > 0;
                RemainingStandardStandbys = standbyInfo.AvailableStandByGuest.ToString();
                // &= can only clear the flag. It stays true only if it was already true and either
                // the request is not priority or priority standbys remain.
                SelectOptionsSection &= !InputParameter.IsPrioritary || HavePriorityStandbys;

                // The fresh counts are copied onto the user data stored in the builder, so later
                // steps read the values loaded here.
                userData.AvailableStandByPositive = standbyInfo.AvailablePriorityStandBy;
                userData.AvailableStandByGuest = standbyInfo.AvailableStandByGuest;
                userData.AvailableStandBy = standbyInfo.AvailableStandBy;
                InputParameter.UserData = userData;

                RaisePropertiesChanged(nameof(OriginIata), nameof(IsSearchButtonEnabled));
            });
        }

        /// <summary>
        /// Does nothing until TryLoadData has filled the origin list.
        /// </summary>
        private async Task GoSelectOrigin()
        {
            if (_originAirports == null)
            {
                return;
            }

            // The origin picker returns both airports, and a null result means nothing was chosen,
            // so the current selection is kept.
            var selectedAirports = await _navigationService.Navigate<TravelsSelectOriginAirportViewModel, List<ResponseAirportsDto>, TravelsSelectAirportResponse>(_originAirports);
            if (selectedAirports == null)
            {
                return;
            }

            SelectedOriginAirport = selectedAirports.OriginAirport;
            // Destination is replaced by whatever the picker returned, including null.
            SelectedDestinationAirport = selectedAirports.DestinationAirport;
        }

        private async Task GoSelectDestination()
        {
            // Only the destination from the response is used, and the current origin stays as it
            // is.
            var selectedAirports = await _navigationService.Navigate<TravelsSelectDestinationAirportViewModel, ResponseAirportsDto, TravelsSelectAirportResponse>(SelectedOriginAirport);
            if (selectedAirports == null)
            {
                return;
            }

            SelectedDestinationAirport = selectedAirports.DestinationAirport;
        }

        /// <summary>
        /// Asks the airports reachable from the current destination. If the current origin is among
        /// them, the two airports are swapped; otherwise the destination becomes the origin and the
        /// destination is cleared. For example, with origin A and destination B, if B's list holds
        /// A the result is B→A, else B→nothing.
        /// </summary>
        private async Task SwitchOriginAndDestination()
        {
            if (!CanPerformApiOperation())
            {
                return;
            }

            await TryRun(async () =>
            {
                // With either airport missing, nothing changes.
                if (SelectedOriginAirport != null && SelectedDestinationAirport != null)
                {
                    var destinationAirports = await _managementTravels.GetAirports(SelectedDestinationAirport);
                    if (destinationAirports.Any(a => a.Id.Equals(SelectedOriginAirport.Id)))
                    {
                        // The temporary keeps the old origin, because the first assignment
                        // overwrites it before the destination can take it.
                        var tmp = SelectedOriginAirport;
                        SelectedOriginAirport = SelectedDestinationAirport;
                        SelectedDestinationAirport = tmp;
                    }
                    else
                    {
                        SelectedOriginAirport = SelectedDestinationAirport;
                        SelectedDestinationAirport = null;
                    }
                }
            });
        }

        /// <summary>
        /// The calendar needs both airport ids, so it is not opened until both are chosen.
        /// </summary>
        private async Task GoSelectDates()
        {
            if (SelectedOriginAirport == null || SelectedDestinationAirport == null)
            {
                return;
            }

            var parameter = new TravelsCalendarParameter
            {
                IsRoundTrip = IsRoundTrip,
                Arrival = SelectedDestinationAirport.Id,
                Departure = SelectedOriginAirport.Id
            };

            var result = await _navigationService.Navigate<TravelsCalendarViewModel, TravelsCalendarParameter, TravelsCalendarViewModelResponse>(parameter);
            // A null result leaves the current dates unchanged.
            if (result != null)
            {
                UpdateDates(result);
            }
        }

        private async Task GoSearchFlights()
        {
            // Both airports and a departure date must be present before the builder is filled.
            if (SelectedOriginAirport == null || SelectedDestinationAirport == null || !_selectedDepartureDate.HasValue)
            {
                return;
            }

            await TryRun(async () =>
            {
                // A one-way search clears any inbound flight left in the builder from an earlier
                // round-trip choice.
                if (!IsRoundTrip && InputParameter.InboundFlight != null)
                {
                    _inputParameter.InboundFlight = null;
                }

                _inputParameter.OriginAirport = SelectedOriginAirport;
                _inputParameter.DestinationAirport = SelectedDestinationAirport;
                _inputParameter.DepartureDate = _selectedDepartureDate.Value;
                // One-way requests store no return date and use FlightType.Outbound, while round
                // trips store the return date and use FlightType.Return.
                _inputParameter.ReturnDate = _isRoundTrip ? _selectedReturnDate : null;
                _inputParameter.FlightType = _isRoundTrip ? FlightType.Return : FlightType.Outbound;

                // The same builder instance is passed on, so the next step sees everything written
                // above.
                await _navigationService.Navigate<TravelsSelectOutboundFlightViewModel, StandbyRequestBuilderModel>(_inputParameter);
            });
        }

        private void SetOneWayTrip() => IsRoundTrip = false;

        /// <summary>
        /// Keeps the return date no earlier than the departure date. For example, departure 10/05
        /// with return 08/05 or no return becomes return 10/05. If the departure date is null, the
        /// comparison is false.
        /// </summary>
        private void SetRoundTrip()
        {
            IsRoundTrip = true;
            if (!SelectedReturnDate.HasValue || SelectedReturnDate < SelectedDepartureDate)
            {
                SelectedReturnDate = SelectedDepartureDate;
            }
        }

        /// <summary>
        /// Each date is overwritten only when the calendar supplied it, and each assignment raises
        /// its own notifications.
        /// </summary>
        private void UpdateDates(TravelsCalendarViewModelResponse result)
        {
            if (result.ReturnDate.HasValue)
            {
                SelectedReturnDate = result.ReturnDate;
            }
            if (result.DepartureDate.HasValue)
            {
                SelectedDepartureDate = result.DepartureDate;
            }
        }
    }
}
