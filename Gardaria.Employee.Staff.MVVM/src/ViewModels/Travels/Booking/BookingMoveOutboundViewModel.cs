/*
 * Moves the outbound leg of a booked trip onto another flight, and is the base for the inbound
 * variant. MvvmCross hands in a shared TravelsSegmentModel through Prepare, which also derives the
 * FlightsRequest. InitializeAsync converts the signed-in user's staff data into a DTO whose
 * beneficiary list CanMove checks. TryLoadBlankDaysTask needs Prepare to have run, and CanMove
 * needs InitializeAsync. Day and flight choices both pass through CanMove. A chosen flight is
 * written into the shared model and sent to MoveTravelSegment, then navigation continues to the
 * inbound screen or to confirmation. While open, the view model stays listed in the parameter's
 * ViewModels collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{
    public class BookingMoveOutboundViewModel : BaseSelectFlightViewModel, IMvxViewModel<TravelsSegmentModel>
    {
        /// <summary>
        /// One instance is passed along the whole move flow, so the inbound and confirmation
        /// screens see the changes made here.
        /// </summary>
        protected TravelsSegmentModel _inputParameter;
        private readonly ITravelsConverter _travelsConverter;
        /// <summary>
        /// Filled in InitializeAsync and dereferenced by CanMove, so CanMove throws if called
        /// before initialization.
        /// </summary>
        protected ResponseUserDto _responseUserDto;
        protected bool _firstTime;

        #region Constructor

        public BookingMoveOutboundViewModel() : base()
        {
            // Resolved from the MvvmCross IoC container rather than injected through the
            // constructor.
            _travelsConverter = Mvx.IoCProvider.Resolve<ITravelsConverter>();
            
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The outbound leg binds the base class's selected date to the trip's departure date.
        /// </summary>
        protected override DateTime SelectedDate
        {
            get => _inputParameter.ResponseTravelModel.DepartureDate;
            set
            {
                _inputParameter.ResponseTravelModel.DepartureDate = value;                
            }
        }

        public MvxNotifyTask LoadUserFromDBTask { get; set; }

        #endregion Properties

        #region Methods        
        /// <summary>
        /// MvvmCross calls this with the navigation parameter before initialization. The four
        /// airport property names are raised so the view rereads them once the parameter is set.
        /// </summary>
        public void Prepare(TravelsSegmentModel parameter)
        {
            _inputParameter = parameter;
            FlightsRequest = _inputParameter.GetFlightsRequest();

            RaisePropertiesChanged(new[] { "OriginAirportIata", "OriginAirportName", "DestinationAirportIata", "DestinationAirportName" });
        }

        public override Task InitializeAsync()
        {
            _responseUserDto = _travelsConverter.ConvertUserToDtoResponseUserDto(User.StaffData);
            return base.InitializeAsync();
        }

        public override async Task TryLoadBlankDaysTask()
        {
            if (!CanPerformApiOperation())
            {
                ShowConnectionError();
                return;
            }
            try
            {
                // Marks this screen as the outbound leg, where the inbound subclass sets true.
                SelectInbound = false;
                _inputParameter.ViewModels.Add(this);
                var request = new GetBlankDaysRequest
                {
                    Departure = _inputParameter.ResponseTravelModel.Origin.Id,
                    Arrival = _inputParameter.ResponseTravelModel.Destination.Id,
                    Year = DateTime.Now.Year,
                    Month = DateTime.Now.Month
                };

                _blankDaysList = await _managementTravels.GetBlankDays(request);

                // Days are built from the request's departure date, with the trip's departure date
                // passed as the second argument.
                var daysList = MakeDaysList(FlightsRequest.DepartureDate, _inputParameter.ResponseTravelModel.DepartureDate);

                // Paired trips and started trips keep every day. Otherwise only days from today up
                // to the trip's return date remain: with today the 8th and return the 15th, the
                // 8th through the 15th stay. ArrivalDate.Value throws if the request has no
                // arrival date.
                if (_inputParameter.ResponseTravelModel.FlightType == FlightType.Paired ||
                    _inputParameter.ResponseTravelModel.Status == TravelStatus.Started)
                {
                    Days = new ObservableCollection<SelectFlightDay>(daysList);
                }
                else
                {
                    Days = new ObservableCollection<SelectFlightDay>(daysList.Where(date => date.Value.Date >= DateTime.Now.Date && date.Value.Date <= FlightsRequest?.ArrivalDate.Value.Date));
                }

                var current = Days.FirstOrDefault(d => d.Status == SelectFlightDay.FlightDayStatus.Selected);
                CenteredItem = current;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        protected override Task DoCloseAsync()
        {
            // The Contains check guards against a close for a screen that never registered, such
            // as one whose day loading stopped at the connection check.
            if (_inputParameter.ViewModels.Contains(this))
            {
                _inputParameter.ViewModels.Remove(this);
            }

            return base.DoCloseAsync();
        }

        /// <summary>
        /// Unlike the inbound override, there is no check against the other leg's times here.
        /// </summary>
        protected override async Task FlightSelected(SelectFlightItem flight)
        {
            await TryRun(async () =>
            {
                if (flight != null && CanMove(CenteredItem))
                {
                    // The flight number is split the same way as on the inbound leg; for example,
                    // "AB1234" gives carrier "AB" and number 1234.
                    _inputParameter.TravelSegmentOutbound.FlightNumberTo = int.Parse(flight.FlightNumber.Substring(2, flight.FlightNumber.Count() - 2));
                    _inputParameter.TravelSegmentOutbound.CarrierCodeTo = flight.FlightNumber.Substring(0, 2);
                    _inputParameter.TravelSegmentOutbound.DepartureTo = flight.Value.Departure;

                    _inputParameter.ResponseTravelModel.OutboundFlight = new FlightInfoModel
                    {
                        Arrival = flight.Value.Arrival,
                        Departure = flight.Value.Departure,
                        DisplayInfo = flight.Value.DisplayInfo,
                        FlightNumber = flight.Value.FlightNumber,
                        PricePerPax = (decimal)flight.Value.PricePerPax,
                        Seats = (int)flight.Value.Seats,
                        SoldStandBy = flight.Value.SoldStandBy,
                        Timetable = flight.Value.Timetable
                    };
                    // Updating DepartureDate also moves SelectedDate and the lower bound the
                    // inbound leg filters its days by.
                    _inputParameter.ResponseTravelModel.DepartureDate = flight.Value.Departure;

                    var result = await _managementTravels.MoveTravelSegment(_inputParameter.TravelSegmentOutbound);

                    if (!result.IsSucces)
                    {
                        InvokeOnMainThread(() => _messageService.ShowAlert(result.ErrorText));
                    }
                    else
                    {
                        // When both legs are being moved, the inbound screen comes next with the
                        // same parameter; otherwise the flow goes straight to confirmation.
                        if (_inputParameter.TravelMoveType == TravelMoveType.Both)
                        {
                            await _navigationService.Navigate<BookingMoveInboundViewModel, TravelsSegmentModel>(_inputParameter);
                        }
                        else
                        {
                            await _navigationService.Navigate<BookingMoveConfirmationViewModel, TravelsSegmentModel>(_inputParameter);
                        }
                    }
                }
                else
                {
                    ShowCantMoveTodayAlert(CenteredItem);
                }
            }, false, true);
        }

        protected override async Task LoadFlightsList(FlightsRequest flightsRequest)
        {
            await TryGetFlights(async () =>
            {
                var flights = await GetFlights(flightsRequest);

                FlightList = flights.OutboundFlight.Select(f => new SelectFlightItem(f));
            }, false);
        }

        /// <summary>
        /// The base day handling runs only for days CanMove accepts; refused days just show the
        /// alert.
        /// </summary>
        protected override async Task DaySelected(SelectFlightDay day)
        {
            await TryRun(async () =>
            {
                if (CanMove(day))
                {
                    await base.DaySelected(day);
                }
                else
                {
                    ShowCantMoveTodayAlert(day);
                }
            }, false, true);
        }

        /// <summary>
        /// Copies each passenger into a Beneficiary and checks them against the user's
        /// beneficiaries. If any passenger is not a beneficiary, the move is refused only on the
        /// trip's creation date: with creation on the 5th, the 5th returns false and the 6th
        /// returns true. With no passengers, or only beneficiaries, every day is allowed.
        /// </summary>
        protected bool CanMove(SelectFlightDay day)
        {
            var passengers = _inputParameter.ResponseTravelModel.Passengers.Select(p => new Beneficiary
            {
                Name = p.Name,
                Surname = p.Surname,
                Document = p.Document,
                Birthday = p.Birthday
            });

            if (HavePassengerInFlight(passengers, _responseUserDto.Beneficiaries))
            {
                return (day.Value.Date != _inputParameter.ResponseTravelModel.CreationDate.Date);
            }

            return true;
        }

        protected void ShowCantMoveTodayAlert(SelectFlightDay day)
        {
            // The day argument does not change the message; the same alert is shown for every
            // refused day.
            InvokeOnMainThread(() => _messageService.ShowAlert(AppResources.Move_Standbys_Not_Beneficiary_Error));
        }

        /// <summary>
        /// Returns true at the first passenger whose Document matches no beneficiary's Document,
        /// and compares no other field.
        /// </summary>
        private bool HavePassengerInFlight(IEnumerable<Beneficiary> passengers, Beneficiary[] beneficiaries)
        {
            foreach (var passenger in passengers)
            {
                if (!beneficiaries.Any(beneficiary => beneficiary.Document == passenger.Document))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Methods
    }
}
