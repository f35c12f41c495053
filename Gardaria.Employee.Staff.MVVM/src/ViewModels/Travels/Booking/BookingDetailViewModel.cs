/*
 * Shows one travel booking and lets the user cancel, move, edit, save, delete, buy or re-passenger
 * it. A booking arrives through Prepare as a ResponseTravelModel, or through Init as an id and
 * PNR. InitializeAsync then reloads it by id and, for drafts, clears the stored request builder.
 * Every read-only display property derives from InputParameter, whose setter raises change
 * notifications for all properties. A "LoadDetailBookingFromDb" message swaps InputParameter for a
 * model converted from the stored builder container. PrepareBookingContainerAsync turns the
 * current booking into the StandbyRequestBuilderModel that edit, passenger and payment navigation
 * all receive.
 */
using FluentDateTime;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.Booking;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.Utils;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{
    public partial class BookingDetailViewModel : BaseTravelsAddToCalendarViewModel, IBookingDetailViewModel, IMvxViewModel<ResponseTravelModel, bool>
    {
        #region Injections

        /// <summary>
        /// Resolved from the MvvmCross IoC container in the parameterless constructor rather than
        /// injected through constructor arguments.
        /// </summary>
        protected readonly IManagementTravels _managementTravels;
        protected readonly IManagementToken _managementToken;
        protected readonly ITravelsConverter _travelsConverter;
        protected readonly IMessagingCenterService _messaging;

        #endregion

        #region Properties

        /// <summary>
        /// Holds no backing field, so bindings only pick up a new value when a property change is
        /// raised, for example by the InputParameter setter.
        /// </summary>
        public bool IsCancelBookingVisible { get => IsVisibleCancelButton(); }

        public bool IsMoveBookingVisible { get => IsVisibleMoveButton(); }

        /// <summary>
        /// False when no booking has been loaded yet, because of the null check.
        /// </summary>
        public bool IsRoundTrip => InputParameter is not null && InputParameter.FlightType == FlightType.RoundTrip;

        public string OriginAirportName => OriginDisplayText ?? string.Empty;

        public string OriginAirportIata => InputParameter?.Origin?.Id ?? string.Empty;

        public string DestinationAirportName => DestinationDisplayText ?? string.Empty;

        public string DestinationAirportIata => InputParameter?.Destination?.Id ?? string.Empty;

        /// <summary>
        /// Formats TotalRetribution with the euro amount resource and shows 0 when there is no
        /// booking.
        /// </summary>
        public string InKindRetributionPerPax => string.Format(AppResources.Amount_Euro, InputParameter?.TotalRetribution ?? 0);
        public string TotalAmount => string.Format(AppResources.Amount_Euro, CalculateTotalAmount());
        /// <summary>
        /// Falls back to the enum's zero value while no booking is loaded.
        /// </summary>
        public FlightType FlightType => InputParameter?.FlightType ?? 0;

        /// <summary>
        /// Booking id used by every reload and by DoSaveBooking; it is set by Prepare or Init.
        /// </summary>
        private string _id;
        /// <summary>
        /// Guards DoCloseAsync so the close navigation runs at most once.
        /// </summary>
        private bool _closeRequested;
        /// <summary>
        /// Stays null until TryLoadDetailBookingFromDb runs. Its Id and payment-in-kind values then
        /// feed PrepareBookingContainerAsync.
        /// </summary>
        private StandbyRequestBuilderDto _standbyRequestBuilderContainer;

        private string _pnr = string.Empty;

        private ResponseTravelModel _inputParameter;
        /// <summary>
        /// Single source for all computed display properties. RaiseAllPropertiesChanged in the
        /// setter makes every getter below re-evaluate, so assigning a new model refreshes the
        /// whole screen.
        /// </summary>
        private ResponseTravelModel InputParameter
        {
            get => _inputParameter;
            set
            {
                _inputParameter = value;
                RaiseAllPropertiesChanged();
            }
        }

        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        private bool _isStackBottomButtonsVisible;
        public bool IsStackBottomButtonsVisible
        {
            get => _isStackBottomButtonsVisible;
            set => SetProperty(ref _isStackBottomButtonsVisible, value);
        }

        private bool _isDraftBooking;
        public bool IsDraftBooking
        {
            get => _isDraftBooking;
            set => SetProperty(ref _isDraftBooking, value);
        }

        private bool _isStackTotalPrice;
        public bool IsStackTotalPrice
        {
            get => _isStackTotalPrice;
            set => SetProperty(ref _isStackTotalPrice, value);
        }

        private string _originDisplayText;
        public string OriginDisplayText
        {
            get => _originDisplayText;
            set => SetProperty(ref _originDisplayText, value);
        }

        private string _destinationDisplayText;
        public string DestinationDisplayText
        {
            get => _destinationDisplayText;
            set => SetProperty(ref _destinationDisplayText, value);
        }

        public string PNR
        {
            get => _pnr;
            set => SetProperty(ref _pnr, value);
        }

        private ObservableCollection<BeneficiaryModel> _passengers;
        public ObservableCollection<BeneficiaryModel> Passengers
        {
            get => _passengers;
            set => SetProperty(ref _passengers, value);
        }

        #region Outbound Section
        /// <summary>
        /// Switches the label to the "canceled departure" text once the outbound leg has been
        /// refunded.
        /// </summary>
        public string ButtonCancelOutboundText => InputParameter?.Status == TravelStatus.RefundedOutbound ? AppResources.Booking_Detail_Canceled_Departure : AppResources.Booking_Cancel_Oubound;
        /// <summary>
        /// True while the outbound leg is not refunded. It enables CmdCancelOutboundFlight and is
        /// one condition of IsMoveOutboundVisible.
        /// </summary>
        public bool IsCancelOutboundDisabled => InputParameter?.Status != TravelStatus.RefundedOutbound;
        /// <summary>
        /// Visible only for bookings with an inbound flight whose outbound departure is no more
        /// than one year in the past and is not today. For example, a departure tomorrow passes,
        /// while one 400 days ago or one today does not. Any exception while reading the flight
        /// data, such as a missing OutboundFlight, yields false through the catch.
        /// </summary>
        public bool IsCancelOutboundVisible
        {
            get
            {
                try
                {
                    if ((InputParameter?.InboundFlight) != null)
                    {
                        if (InputParameter?.OutboundFlight.Departure.Date >= DateTime.Today.Date.AddYears(-1))
                        {
                            if (InputParameter?.OutboundFlight.Departure.Date != DateTime.Today.Date)
                            {
                                return InputParameter.Status != TravelStatus.Draft; // Do not show when the status is draft
                            }
                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Requires an inbound flight, an outbound departure today or later, an outbound leg that
        /// is not refunded, and Assigned status. Unlike the cancel check, a departure today still
        /// qualifies.
        /// </summary>
        public bool IsMoveOutboundVisible
        {
            get
            {
                try
                {
                    if ((InputParameter?.InboundFlight) != null)
                    {
                        if ((InputParameter?.OutboundFlight.Departure.Date >= DateTime.Today.Date) && IsCancelOutboundDisabled)
                        {
                            return InputParameter?.Status == TravelStatus.Assigned;
                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Formats the outbound departure through DateTimeToDateString, with empty text when that
        /// returns null.
        /// </summary>
        public string OutboundFlightDate => DateTimeToDateString(InputParameter?.OutboundFlight?.Departure) ?? string.Empty;

        public string OutboundFlightNumber => InputParameter?.OutboundFlight?.FlightNumber ?? string.Empty;

        /// <summary>
        /// Expects Timetable as two times joined by a dash. For "10:30 - 12:45" this returns
        /// "10:30". A null Timetable yields null, not empty text.
        /// </summary>
        public string OutboundFlightDepartureTime
        {
            get
            {
                try
                {
                    return InputParameter?.OutboundFlight?.Timetable?.Split('-')[0].Trim();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Takes the part after the dash, so "10:30 - 12:45" gives "12:45". A timetable without a
        /// dash makes index 1 throw, which the catch turns into empty text.
        /// </summary>
        public string OutboundFlightArrivalTime
        {
            get
            {
                try
                {
                    return InputParameter?.OutboundFlight?.Timetable?.Split('-')[1].Trim();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// ToString runs only when OutboundFlight exists; otherwise the coalesce supplies "0".
        /// </summary>
        public string OutboundFlightSeats => InputParameter?.OutboundFlight?.Seats.ToString() ?? "0";
        public string OutboundFlightSoldStandBy => InputParameter?.OutboundFlight?.SoldStandBy.ToString() ?? "0";
        /// <summary>
        /// Parses Duration as a TimeSpan and prints only the hours component and minutes. For
        /// example, "02:35" becomes "2h 35m". Because %h excludes days, "1.02:00:00" prints "2h
        /// 0m".
        /// </summary>
        public string OutboundFlightDuration
        { 
            get 
            {
                if ((InputParameter?.OutboundFlight) != null && !string.IsNullOrEmpty(InputParameter?.OutboundFlight?.Duration)) 
                {
                    var duration = TimeSpan.Parse(InputParameter?.OutboundFlight?.Duration);
                    return duration.ToString(@"%h\h\ %m\m");
                }
                return string.Empty;
            }            
        }
        #endregion

        #region Inbound Section

        /// <summary>
        /// Mirrors the outbound label, switching once the inbound leg has been refunded.
        /// </summary>
        public string ButtonCancelInboundText => InputParameter?.Status == TravelStatus.RefundedInbound ? AppResources.Booking_Detail_Canceled_Arrival : AppResources.Booking_Cancel_Inbound;
        /// <summary>
        /// True while the inbound leg is not refunded. It gates CmdCancelInboundFlight and
        /// IsMoveInboundVisible.
        /// </summary>
        public bool IsCancelInboundDisabled => InputParameter?.Status != TravelStatus.RefundedInbound;

        /// <summary>
        /// Same rule as the outbound check, applied to the inbound departure date: no more than one
        /// year ago, not today, and not a draft. Exceptions yield false.
        /// </summary>
        public bool IsCancelInboundVisible
        {
            get
            {
                try
                {
                    if ((InputParameter?.InboundFlight) != null)
                    {
                        if (InputParameter?.InboundFlight?.Departure.Date >= DateTime.Today.Date.AddYears(-1))
                        {
                            if (InputParameter?.InboundFlight?.Departure.Date != DateTime.Today.Date)
                            {
                                return InputParameter.Status != TravelStatus.Draft; // Do not show when the status is draft
                            }
                        }
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Requires an inbound leg that is not refunded, an inbound departure today or later, and
        /// Assigned status.
        /// </summary>
        public bool IsMoveInboundVisible 
        {
            get
            {
                try
                {
                    if ((InputParameter?.InboundFlight) != null && IsCancelInboundDisabled)
                    {
                        if ((InputParameter?.InboundFlight?.Departure.Date >= DateTime.Today.Date))
                        {
                            return InputParameter?.Status == TravelStatus.Assigned;
                        }
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses the booking's ArrivalDate, not the inbound flight's own departure, and shows empty
        /// text when it is null.
        /// </summary>
        public string InboundFlightDate => InputParameter?.ArrivalDate is not null ? DateTimeToDateString(InputParameter?.ArrivalDate) : string.Empty;

        public string InboundFlightNumber => InputParameter?.InboundFlight?.FlightNumber ?? string.Empty;

        /// <summary>
        /// Same dash split as the outbound times, applied to the inbound timetable.
        /// </summary>
        public string InboundFlightDepartureTime
        {
            get
            {
                try
                {
                    return InputParameter?.InboundFlight?.Timetable?.Split('-')[0].Trim();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
        public string InboundFlightArrivalTime
        {
            get
            {
                try
                {
                    return InputParameter?.InboundFlight?.Timetable?.Split('-')[1].Trim();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Explicit null check so a one-way booking shows "0" instead of null.
        /// </summary>
        public string InboundFlightSeats => InputParameter?.InboundFlight is null ? "0" : InputParameter?.InboundFlight?.Seats.ToString();
        public string InboundFlightSoldStandBy => InputParameter?.InboundFlight is null ? "0" : InputParameter?.InboundFlight?.SoldStandBy.ToString();
        /// <summary>
        /// Same "%h\h\ %m\m" formatting as the outbound duration, so "01:50" gives "1h 50m".
        /// </summary>
        public string InboundFlightDuration
        {
            get
            {
                if ((InputParameter?.InboundFlight) != null && !string.IsNullOrEmpty(InputParameter?.InboundFlight?.Duration))
                {
                    var duration = TimeSpan.Parse(InputParameter?.InboundFlight?.Duration);
                    return duration.ToString(@"%h\h\ %m\m");
                }
                return string.Empty;
            }
        }
        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// Each getter builds a new command on every read. CanExecute is therefore checked against
        /// the current IsBusy and refund state. The two leg cancels stay disabled once their leg
        /// has been refunded.
        /// </summary>
        public IMvxAsyncCommand CmdCancelOutboundFlight => new MvxAsyncCommand(DoCancelOutboundFlight, () => !IsBusy && IsCancelOutboundDisabled);
        public IMvxAsyncCommand CmdCancelInboundFlight => new MvxAsyncCommand(DoCancelInboundFlight, () => !IsBusy && IsCancelInboundDisabled);
        public IMvxAsyncCommand CmdCancelBooking => new MvxAsyncCommand(DoCancelBooking, () => !IsBusy);
        public IMvxAsyncCommand CmdMoveOutboundFlight => new MvxAsyncCommand(DoMoveOutboundFlight, () => !IsBusy);
        public IMvxAsyncCommand CmdMoveInboundFlight => new MvxAsyncCommand(DoMoveInboundFlight, () => !IsBusy);
        public IMvxAsyncCommand CmdMoveBooking => new MvxAsyncCommand(DoMoveBooking, () => !IsBusy);
        public IMvxAsyncCommand CmdRefreshCrew => new MvxAsyncCommand(TryLoadDetailBooking, () => !IsBusy);
        public IMvxAsyncCommand CmdEditBooking => new MvxAsyncCommand(DoEditBooking, () => !IsBusy);
        public IMvxAsyncCommand CmdDeleteBooking => new MvxAsyncCommand(DoDeleteBooking, () => !IsBusy);
        public IMvxAsyncCommand CmdSaveBooking => new MvxAsyncCommand(DoSaveBooking, () => !IsBusy);
        public IMvxAsyncCommand CmdEditPassengers => new MvxAsyncCommand(DoEditPassengers, () => !IsBusy);
        public IMvxAsyncCommand CmdBuyBooking => new MvxAsyncCommand(DoBuyBooking, () => !IsBusy);
        #endregion

        #region Constructor

        /// <summary>
        /// Resolves the services, then subscribes to "LoadDetailBookingFromDb". The handler
        /// marshals the reload onto the UI thread, because it updates bound properties.
        /// </summary>
        public BookingDetailViewModel()
        {
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
            _managementToken = Mvx.IoCProvider.Resolve<IManagementToken>();
            _travelsConverter = Mvx.IoCProvider.Resolve<ITravelsConverter>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();

            _messaging.Subscribe<string>(this, "LoadDetailBookingFromDb", sender =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await TryLoadDetailBookingFromDb();
                });
            });
        }
        #endregion

        #region Methods

        public MvxNotifyTask LoadDetailBookingDataTask { get; set; }
        public MvxNotifyTask ResetTravelsRepositoryTask { get; set; }
        public MvxNotifyTask LoadBookingDetailData { get; set; }
        /// <summary>
        /// Called with the navigation parameter before InitializeAsync. The display texts and PNR
        /// are set before InputParameter so the notifications raised by its setter see them. _id is
        /// read back from the stored model afterwards.
        /// </summary>
        public void Prepare(ResponseTravelModel parameter)
        {
            OriginDisplayText = parameter.OriginDisplayText;
            DestinationDisplayText = parameter.DestinationDisplayText;
            PNR = parameter.PNR;
            InputParameter = parameter;
            _id = _inputParameter.Id.ToString();
        }

        /// <summary>
        /// Alternative entry with only an id and PNR. It clears the airport texts and leaves
        /// InputParameter untouched until TryLoadDetailBooking replaces it.
        /// </summary>
        public void Init(string id, string pnr)
        {
            _id = id;
            PNR = pnr;
            OriginDisplayText = string.Empty;
            DestinationDisplayText = string.Empty;
        }

        /// <summary>
        /// Starts both loads as MvxNotifyTask without awaiting them, so navigation completes at
        /// once and the view can bind to the tasks' state.
        /// </summary>
        public override Task InitializeAsync()
        {
            LoadDetailBookingDataTask = MvxNotifyTask.Create(TryLoadDetailBooking);
            ResetTravelsRepositoryTask = MvxNotifyTask.Create(TryResetTravelsRepositoryTask);
            return Task.CompletedTask;
        }
        /// <summary>
        /// The bool false is the result returned to the caller of this
        /// IMvxViewModel&lt;ResponseTravelModel, bool&gt;. The flag stops a second close from
        /// closing again.
        /// </summary>
        protected override async Task DoCloseAsync()
        {
            if (!_closeRequested)
            {
                _closeRequested = true;
                await _navigationService.Close(this, false);
            }
        }

        /// <summary>
        /// Replaces the booking with the server copy for _id and recomputes the draft flags. Bottom
        /// buttons show only for non-drafts where cancel or move is visible. For non-drafts it also
        /// requests calendar read and write permissions. Only when both are granted does it ensure
        /// a calendar exists and refresh the AddedToCalendar state.
        /// </summary>
        public async Task TryLoadDetailBooking()
        {
            await TryRun(async () =>
            {
                if (CanPerformApiOperation(true))
                {
                    InputParameter = await _managementTravels.GetTravelDetail(_id);
                    OriginDisplayText = InputParameter.OriginDisplayText;
                    DestinationDisplayText = InputParameter.DestinationDisplayText;
                    Passengers = new ObservableCollection<BeneficiaryModel>(InputParameter.Passengers);
                    IsDraftBooking = InputParameter?.Status == TravelStatus.Draft;
                    IsStackTotalPrice = !IsDraftBooking;
                    IsStackBottomButtonsVisible = (IsCancelBookingVisible || IsMoveBookingVisible) && !IsDraftBooking;

                    if (InputParameter.Status != TravelStatus.Draft)
                    {
                        _calendarReadStatus = await _permissionsService.CheckAndRequestPermissionAsync<Permissions.CalendarRead>(new Permissions.CalendarRead());
                        _calendarWriteStatus = await _permissionsService.CheckAndRequestPermissionAsync<Permissions.CalendarWrite>(new Permissions.CalendarWrite());

                        if (_calendarReadStatus == PermissionStatus.Granted && _calendarWriteStatus == PermissionStatus.Granted)
                        {
                            if (Calendar == null)
                            {
                                await GetOrSetGlobalCalendar();
                            }

                            await UpdateCalendarEventOcurrences();
                            RaisePropertiesChanged(nameof(AddedToCalendar));
                        }
                    }

                    RaiseViewmodelPropertiesChanged();
                }
            });
        }

        /// <summary>
        /// For a draft booking, removes the stored request builder container. It runs without the
        /// busy flag, so it does not block the command CanExecute checks.
        /// </summary>
        async Task TryResetTravelsRepositoryTask()
        {
            await TryRun(async () =>
            {
                if (_inputParameter.Status == TravelStatus.Draft)
                {
                    await _managementTravels.RemoveBuilderContainer();
                }
            }, hasBusy: false);
        }

        /// <summary>
        /// Sends the previously loaded container's Id, null on the first call. It keeps the
        /// returned container for later edits and rebuilds InputParameter and Passengers from it
        /// through the converter.
        /// </summary>
        public async Task TryLoadDetailBookingFromDb()
        {
            await TryRun(async () =>
           {
               if (CanPerformApiOperation(true))
               {
                   var responseContainer = await _managementTravels.GetTravelDetailFromDb(_id, _standbyRequestBuilderContainer?.Id);
                   _standbyRequestBuilderContainer = responseContainer;
                   InputParameter = _travelsConverter.ConvertStandbyRequestBuilderToTravelsModel(_standbyRequestBuilderContainer);
                   Passengers = new ObservableCollection<BeneficiaryModel>(InputParameter.Passengers);
                   RaiseViewmodelPropertiesChanged();
               }
           }, false);
        }

        /// <summary>
        /// Each cancel or move command only chooses the target status or move scope for the shared
        /// CancelBooking or MoveBooking routine.
        /// </summary>
        private async Task DoCancelOutboundFlight()
        {
            await CancelBooking(TravelStatus.RefundedOutbound);
        }

        private async Task DoCancelInboundFlight()
        {
            await CancelBooking(TravelStatus.RefundedInbound);
        }

        private async Task DoCancelBooking()
        {
            await CancelBooking(TravelStatus.TotalCanceled);
        }

        private async Task DoMoveOutboundFlight()
        {
            await MoveBooking(TravelMoveType.Outbound);
        }

        private async Task DoMoveInboundFlight()
        {
            await MoveBooking(TravelMoveType.Inbound);
        }

        private async Task DoMoveBooking()
        {
            await MoveBooking(TravelMoveType.All);
        }

        /// <summary>
        /// Deletes the draft by its id, then shows a toast. The refresh message lets the bookings
        /// list reload before this view closes with a true result.
        /// </summary>
        private async Task DoDeleteBooking()
        {
            await TryRun(async () =>
            {
                if (CanPerformApiOperation(true))
                {
                    await _managementTravels.DeleteBookingDraft(InputParameter.Id.ToString());
                    _snackBarService.ShowSnack(_translationService.Translate("Travels_Delete_Draft_Booking_Request_Toast"));
                    _messaging.Send("RefreshMyBookingsCollection", "RefreshMyBookingsCollection");
                    await _navigationService.Close(this, true);
                }
            });
        }

        /// <summary>
        /// Opens flight search with a builder prefilled from the current booking in editing mode.
        /// </summary>
        private async Task DoEditBooking()
        {
            await TryRun(async () =>
            {
                var standbyRequestBuilder = await PrepareBookingContainerAsync();
                await _navigationService.Navigate<TravelsSearchFlightViewModel, StandbyRequestBuilderModel>(standbyRequestBuilder);
            });
        }

        /// <summary>
        /// Builds the same prefilled builder and turns it into a save/update request. It forces
        /// that request's Id to _id, which must parse as a GUID or the constructor throws. After
        /// the update it notifies the list and closes with a true result.
        /// </summary>
        private async Task DoSaveBooking()
        {
            await TryRun(async () =>
            {
                if (CanPerformApiOperation(true))
                {
                    var standbyRequestBuilder = await PrepareBookingContainerAsync();
                    var standbyRequest = standbyRequestBuilder.GetSaveUpdateRequest(true);
                    standbyRequest.Id = new System.Guid(_id);
                    await _managementTravels.UpdateRequest(standbyRequest);
                    _snackBarService.ShowSnack(_translationService.Translate("Travels_Saved_Draft_Booking_Request_Toast"));
                    _messaging.Send("RefreshMyBookingsCollection", "RefreshMyBookingsCollection");
                    await _navigationService.Close(this, true);
                }
            });
        }

        /// <summary>
        /// Opens the payment screen with the prefilled builder.
        /// </summary>
        private async Task DoBuyBooking()
        {
            await TryRun(async () =>
            {
                var standbyRequestBuilder = await PrepareBookingContainerAsync();
                await _navigationService.Navigate<TravelsPaymentViewModel, StandbyRequestBuilderModel>(standbyRequestBuilder);
            });
        }

        /// <summary>
        /// A passenger counts as saved when any of the user's stored beneficiaries matches on name,
        /// surname and document together. The negation of that match goes to BeneficiaryExtended,
        /// and the passenger is always marked selected.
        /// </summary>
        private BeneficiaryExtended GetBeneficiaryExtended(BeneficiaryModel beneficiaryModel)
        {
            var isFavorite = User.StaffData.Beneficiaries.Any(x => x.Name == beneficiaryModel.Name && x.Surname == beneficiaryModel.Surname && x.Document == beneficiaryModel.Document);
            return new BeneficiaryExtended(_travelsConverter.ConvertBeneficiaryModelToBeneficiary(beneficiaryModel), !isFavorite, Models.Enums.PassengerCellType.BeneficiaryPassengerExtended) { IsBeneficiarySelected = true };
        }

        /// <summary>
        /// Opens passenger editing with the prefilled builder.
        /// </summary>
        private async Task DoEditPassengers()
        {
            await TryRun(async () =>
            {
                var standbyRequestBuilder = await PrepareBookingContainerAsync();
                await _navigationService.Navigate<TravelsPaxViewModel, StandbyRequestBuilderModel>(standbyRequestBuilder);
            });
        }

        /// <summary>
        /// Copies the booking into a StandbyRequestBuilderModel. Payment in kind prefers the loaded
        /// container's values and otherwise uses TotalRetribution. For example, with no container
        /// and TotalRetribution 40, both legs get 40.0. A booking without an inbound flight gets
        /// null for the inbound amount. Passengers is a lazy Select, so each enumeration creates
        /// fresh BeneficiaryExtended objects.
        /// </summary>
        private async Task<StandbyRequestBuilderModel> PrepareBookingContainerAsync()
        {
            var userDto = _travelsConverter.ConvertUserToDtoResponseUserDto(User.StaffData);
            var standbyRequestBuilder = new StandbyRequestBuilderModel()
            {
                Id = _standbyRequestBuilderContainer?.Id,
                IsEditingBooking = true,
                Number = InputParameter.Number,
                RequestId = InputParameter.Id.ToString(),
                Status = InputParameter.Status,
                CreationDate = InputParameter.CreationDate,
                Comments = InputParameter.Comments,
                PNR = InputParameter.PNR,
                FlightArrivalTimetable =InputParameter.FlightArrivalTimetable,
                FlightDepartureTimetable = InputParameter.FlightDepartureTimetable,
                TotalRetribution = InputParameter.TotalRetribution,
                OutboundPaymentInKind = _standbyRequestBuilderContainer?.OutboundPaymentInKind ?? (double)InputParameter.TotalRetribution,
                InboundPaymentInKind = InputParameter.InboundFlight == null ? null : _standbyRequestBuilderContainer?.InboundPaymentInKind ?? (double)InputParameter.TotalRetribution,
                IsPrioritary = InputParameter.Type == TravelType.Prioritary,
                UserData = userDto,
                ContactData=  new Models.Travels.ContactData() { Email = User.GetEmail(), Phone= InputParameter.Phone },
                DestinationAirport = _travelsConverter.ConvertAirportModelToResponseAirportsDto(InputParameter.Destination),
                OriginAirport = _travelsConverter.ConvertAirportModelToResponseAirportsDto(InputParameter.Origin),
                DepartureDate = InputParameter.DepartureDate,
                ReturnDate = InputParameter?.ArrivalDate,
                FlightType = InputParameter.FlightType,
                TravelType = InputParameter.Type,
                OutboundFlight = _travelsConverter.ConvertFlightInfoModelToBoundFlight(InputParameter.OutboundFlight),
                InboundFlight = _travelsConverter.ConvertFlightInfoModelToBoundFlight(InputParameter.InboundFlight),
                Passengers = InputParameter.Passengers.Select(GetBeneficiaryExtended),
            };

            // No awaited work happens before this point, so the task is already complete when
            // returned.
            return await Task.FromResult(standbyRequestBuilder);
        }
        #endregion
    }
}
