/*
 * Builds the cards for a dialog that offers to add a flight booking to the calendar. There is one
 * card for the outbound flight and, when the booking has an inbound flight, a second card for the
 * return. Either constructor first settles the outbound and inbound CalendarEvent values, then
 * calls AddingBookingCalendarsEvents. That method wraps each event with its flight details in a
 * BookingCalendarEvent and publishes the items through BookingCalendarEvents.
 * BookingCalendarEventPosition tracks the card in view and drives the counter text in
 * CardSelectedLine.
 */
using System;
using System.Linq;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Resources;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Services.Models;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.MyBookings
{
    public class AddBookingToCalendarDialogParams : AddToCalendarQuestionDialogParams, IAddBookingToCalendarDialogParams
    {
        private readonly BookingAddToCalendarModel _booking;
        private readonly CalendarEvent _calendarEventOutbound;
        /// <summary>
        /// Starts as an empty event so a one-way booking still holds a non-null inbound value; only
        /// a round trip replaces it.
        /// </summary>
        private readonly CalendarEvent _calendarEventInbound = new CalendarEvent();
        private MvxObservableCollection<BookingCalendarEvent> _bookingCalendarEvents = new MvxObservableCollection<BookingCalendarEvent>();
        /// <summary>
        /// Zero-based index of the visible card; CardSelectedLine shows it one-based.
        /// </summary>
        private int _bookingCalendarEventPosition;

        public bool IsRoundTrip => _booking.InboundFlight != null;

        public int BookingCalendarEventPosition
        {
            get => _bookingCalendarEventPosition;
            set
            {
                // CardSelectedLine is computed from the position, so its change must be raised
                // here by hand or a bound counter would keep the old number.
                SetProperty(ref _bookingCalendarEventPosition, value);
                RaisePropertyChanged(nameof(CardSelectedLine));
            }
        }

        /// <summary>
        /// For example, position 1 with two cards passes 2 and 2 into the resource format.
        /// </summary>
        public string CardSelectedLine => string.Format(AppResources.Expenses_CardCounter, _bookingCalendarEventPosition + 1, BookingCalendarEvents.Count);

        public MvxObservableCollection<BookingCalendarEvent> BookingCalendarEvents
        {
            get => _bookingCalendarEvents;
            set => SetProperty(ref _bookingCalendarEvents, value);
        }

        /// <summary>
        /// Derives the events from the booking's timetables, which must read as two times split by
        /// '-', such as "08:30 - 10:45". Each time is added to the date part of the matching
        /// departure or arrival, so 08:30 on the departure day becomes Start and 10:45 on the
        /// arrival day becomes End. A null timetable makes TimeSpan.Parse throw, and one without
        /// '-' makes the index [1] throw.
        /// </summary>
        public AddBookingToCalendarDialogParams(BookingAddToCalendarModel bookingAddToCalendarModel)
        {
            _booking = bookingAddToCalendarModel;
            DateTime start;
            DateTime end;
            start = _booking.OutboundFlightDeparture.Date + TimeSpan.Parse(_booking.OutboundFlightTimetable?.Split('-')[0].Trim());
            end = _booking.OutboundFlightArrival.Date + TimeSpan.Parse(_booking.OutboundFlightTimetable?.Split('-')[1].Trim());
            _calendarEventOutbound = new CalendarEvent { Name = $"Standby {_booking.OriginDisplayText} - {_booking.DestinationDisplayText} : {start:dd/MM/yyyy - HH:mm} - {end:dd/MM/yyyy - HH:mm}", Start = start, End = end };
            if (IsRoundTrip)
            {
                start = _booking.InboundFlightDeparture.Date + TimeSpan.Parse(_booking.InboundFlightTimetable?.Split('-')[0].Trim());
                end = _booking.InboundFlightArrival.Date + TimeSpan.Parse(_booking.InboundFlightTimetable?.Split('-')[1].Trim());
                // The return leg swaps origin and destination in the event name.
                _calendarEventInbound = new CalendarEvent { Name = $"Standby {_booking.DestinationDisplayText} - {_booking.OriginDisplayText} : {start:dd/MM/yyyy - HH:mm} - {end:dd/MM/yyyy - HH:mm}", Start = start, End = end };
            }

            AddingBookingCalendarsEvents();
        }

        /// <summary>
        /// Reuses events already stored on the booking: index 0 is the outbound leg and, for a
        /// round trip, index 1 is the return, so the list needs two entries when InboundFlight is
        /// set.
        /// </summary>
        public AddBookingToCalendarDialogParams(BookingAddToCalendarModel bookingAddToCalendarModel, CalendarEvent calendarEvent) : base(calendarEvent)
        {
            _booking = bookingAddToCalendarModel;
            _calendarEventOutbound = bookingAddToCalendarModel.CalendarEvents[0];
            _calendarEventInbound = IsRoundTrip ? _booking.CalendarEvents[1] : new CalendarEvent();
            AddingBookingCalendarsEvents();
        }

        private void AddingBookingCalendarsEvents()
        {
            // A stored duration string is parsed as a TimeSpan and shown as hours and minutes, so
            // "02:15" becomes "2h 15m"; %h shows only the hours part, not whole days. With no
            // stored duration, the duration is worked out from the timetable. A null timetable
            // gives empty departure and arrival time fields.
            _bookingCalendarEvents.Add(new BookingCalendarEvent
            {
                CalendarEvent = _calendarEventOutbound,
                DepartureDate = _booking.OutboundFlightDeparture,
                ArrivalDate = _booking.OutboundFlightArrival,
                OriginAirportName = _booking.OriginDisplayText,
                OriginAirportIata = _booking.OriginId,
                DestinationAirportName = _booking.DestinationDisplayText,
                DestinationAirportIata = _booking.DestinationId,
                FlightDepartureTime = _booking.OutboundFlightTimetable?.Split('-')[0].Trim() ?? string.Empty,
                FlightArrivalTime = _booking.OutboundFlightTimetable?.Split('-')[1].Trim() ?? string.Empty,
                FlightType = _booking.FlightType,
                IsFlightCancelled = _booking.Status == Entities.Enums.TravelStatus.FlightCancelled,
                FlightDuration = !string.IsNullOrEmpty(_booking.OutboundFlightDuration) ? TimeSpan.Parse(_booking.OutboundFlightDuration).ToString(@"%h'h '%m'm'") : GetDurationFromTimetable(_booking.OutboundFlightTimetable, _booking.OutboundFlightArrival, _booking.OutboundFlightDeparture)
            });

            // The outbound card checks FlightCancelled and the return card checks
            // ReturnFlightCancelled, so each card marks only its own leg as cancelled.
            if (IsRoundTrip)
            {
                _bookingCalendarEvents.Add(new BookingCalendarEvent
                {
                    CalendarEvent = _calendarEventInbound,
                    DepartureDate = _booking.InboundFlightDeparture,
                    ArrivalDate = _booking.InboundFlightArrival,
                    OriginAirportName = _booking.DestinationDisplayText,
                    OriginAirportIata = _booking.DestinationId,
                    DestinationAirportName = _booking.OriginDisplayText,
                    DestinationAirportIata = _booking.OriginId,
                    FlightDepartureTime = _booking.InboundFlightTimetable?.Split('-')[0].Trim() ?? string.Empty,
                    FlightArrivalTime = _booking.InboundFlightTimetable?.Split('-')[1].Trim() ?? string.Empty,
                    FlightType = _booking.FlightType,
                    IsFlightCancelled = _booking.Status == Entities.Enums.TravelStatus.ReturnFlightCancelled,
                    FlightDuration = !string.IsNullOrEmpty(_booking.InboundFlightDuration) ? TimeSpan.Parse(_booking.InboundFlightDuration).ToString(@"%h'h '%m'm'") : GetDurationFromTimetable(_booking.InboundFlightTimetable, _booking.InboundFlightArrival, _booking.InboundFlightDeparture)
                });
            }

            // Assigning a new collection through the property raises its change notice, so bound
            // views pick up the filled list; the field then refers to the copy.
            BookingCalendarEvents = new MvxObservableCollection<BookingCalendarEvent>(_bookingCalendarEvents);
        }

        /// <summary>
        /// Subtracts the departure clock time from the arrival clock time. When the hours come out
        /// negative, the flight crosses midnight, and the whole-day gap between the arrival and
        /// departure dates is added to the arrival time. For example, "22:30 - 01:15" first gives
        /// -21:15; with dates one day apart, 01:15 + 1 day - 22:30 = 2:45, returned as "2h 45m". If
        /// the dates are less than a full day apart, the gap is zero and the result stays negative.
        /// The timetable must be non-null.
        /// </summary>
        private string GetDurationFromTimetable(string timetable, DateTime arrival, DateTime departure)
        {
            var timetableSplit = timetable.Split('-');
            if (timetableSplit != null)
            {
                var departureTime = TimeSpan.Parse(timetableSplit[0].Trim());
                var arrivalTime = TimeSpan.Parse(timetableSplit[1].Trim());
                var time = arrivalTime - departureTime;

                if (time.Hours < 0)
                    time = (arrivalTime + new TimeSpan((arrival - departure).Days, 0, 0, 0)) - departureTime;

                return time.ToString(@"h\h\ m\m");
            }

            return string.Empty;
        }
    }
}
