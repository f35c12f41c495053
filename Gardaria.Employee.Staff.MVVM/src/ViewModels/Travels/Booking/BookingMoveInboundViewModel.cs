/*
 * Moves the return leg of a booked trip onto another flight by reusing the outbound move flow with
 * the direction reversed. The date the base class reads and writes is the trip's arrival date.
 * Blank days are requested from destination to origin, and the flight list is taken from the
 * inbound part of the response. Choosing a flight rejects any departure earlier than the already
 * chosen outbound arrival. It then writes the flight into the shared TravelsSegmentModel, asks the
 * server to move the inbound segment, and opens the confirmation screen on success.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{
    public class BookingMoveInboundViewModel : BookingMoveOutboundViewModel
    {
        #region Properties .............
        /// <summary>
        /// Points the base class's selected date at the arrival date; reading throws if ArrivalDate
        /// has no value.
        /// </summary>
        protected override DateTime SelectedDate
        {
            get => _inputParameter.ResponseTravelModel.ArrivalDate.Value;
            set => _inputParameter.ResponseTravelModel.ArrivalDate = value;
        }
        #endregion Properties

        #region Methods .............
        public override async Task TryLoadBlankDaysTask()
        {
            if (!CanPerformApiOperation())
            {
                ShowConnectionError();
                return;
            }

            try
            {
                SelectInbound = true;
                // The base DoCloseAsync takes this instance back out of the shared list when the
                // screen closes.
                _inputParameter.ViewModels.Add(this);

                // Departure and Arrival are swapped compared with the outbound request, because
                // the return leg flies from the trip's destination back to its origin.
                var request = new GetBlankDaysRequest
                {
                    Departure = _inputParameter.ResponseTravelModel.Destination.Id,
                    Arrival = _inputParameter.ResponseTravelModel.Origin.Id,
                    Year = DateTime.Now.Year,
                    Month = DateTime.Now.Month
                };

                _blankDaysList = await _managementTravels.GetBlankDays(request);

                var daysList = MakeDaysList(FlightsRequest.ArrivalDate.Value, _inputParameter.ResponseTravelModel.DepartureDate);

                // Paired trips and completed trips keep every day. Otherwise only days from today
                // onward that are not before the outbound departure date stay: with today the 8th
                // and departure the 10th, the strip starts at the 10th. If FlightsRequest were
                // null, the lifted comparison would be false and no day would survive.
                if (_inputParameter.ResponseTravelModel.FlightType == FlightType.Paired ||
                    _inputParameter.ResponseTravelModel.Status == TravelStatus.Completed)
                {
                    Days = new ObservableCollection<SelectFlightDay>(daysList);
                }
                else
                {
                    Days = new ObservableCollection<SelectFlightDay>(daysList.Where(date => date.Value.Date >= DateTime.Now.Date && date.Value.Date >= FlightsRequest?.DepartureDate.Date));
                }

                // Centers the strip on the first day marked Selected, or on nothing when no day
                // has that status.
                var current = Days.FirstOrDefault(d => d.Status == SelectFlightDay.FlightDayStatus.Selected);
                CenteredItem = current;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }

        }

        protected override async Task FlightSelected(SelectFlightItem flight)
        {
            await TryRun(async () =>
            {
                if (flight != null && CanMove(CenteredItem))
                {
                    // A return flight that leaves before the new outbound flight lands only raises
                    // an alert, and the shared model is left untouched.
                    if (flight.Value.Departure < _inputParameter.ResponseTravelModel.OutboundFlight.Arrival)
                    {
                        InvokeOnMainThread(() => _messageService.ShowAlert(AppResources.Travels_SelectFlight_Error_EarlierThanOutboundFlightArrival));
                    }
                    else
                    {
                        // The first two characters of the flight number are the carrier code and
                        // the rest is parsed as an integer; for example, "AB1234" gives
                        // CarrierCodeTo "AB" and FlightNumberTo 1234. int.Parse throws if the
                        // remainder is not numeric.
                        _inputParameter.TravelSegmentInbound.FlightNumberTo = int.Parse(flight.FlightNumber.Substring(2, flight.FlightNumber.Count() - 2));
                        _inputParameter.TravelSegmentInbound.CarrierCodeTo = flight.FlightNumber.Substring(0, 2);
                        _inputParameter.TravelSegmentInbound.DepartureTo = flight.Value.Departure;

                        // The local travel model takes the new inbound flight before the server
                        // call, so the confirmation screen reads it from the shared parameter.
                        _inputParameter.ResponseTravelModel.InboundFlight = new FlightInfoModel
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
                        // Writing ArrivalDate also changes what SelectedDate returns.
                        _inputParameter.ResponseTravelModel.ArrivalDate = flight.Value.Departure;

                        ResponseMoveSegment result = await _managementTravels.MoveTravelSegment(_inputParameter.TravelSegmentInbound);

                        // On failure the server's error text is shown on the main thread and the
                        // user stays here; on success the same shared parameter goes to
                        // confirmation.
                        if (!result.IsSucces)
                        {
                            InvokeOnMainThread(() => _messageService.ShowAlert(result.ErrorText));
                        }
                        else
                        {
                            await _navigationService.Navigate<BookingMoveConfirmationViewModel, TravelsSegmentModel>(_inputParameter);
                        }
                    }
                }
                else
                {
                    // Reached when no flight was passed or CanMove refuses the centered day.
                    ShowCantMoveTodayAlert(CenteredItem);
                }
            }, false, true);
        }

        protected override async Task LoadFlightsList(FlightsRequest flightsRequest)
        {
            await TryGetFlights(async () =>
            {
                var flights = await GetFlights(flightsRequest);

                // Only the inbound flights of the response are shown on this leg.
                FlightList = flights.InboundFlight.Select(f => new SelectFlightItem(f));
            }, false);
        }

        #endregion Methods
    }
}
