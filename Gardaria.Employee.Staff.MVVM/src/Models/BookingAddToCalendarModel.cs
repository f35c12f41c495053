/*
 * Flattens a booking into the flight, airport and status fields needed to add it to a calendar.
 * The booking can come either from a travel returned by the API or from a standby request still
 * being built. Both constructors fill the same properties, so later code can treat the two sources
 * alike. The return flight is optional, and its missing values become empty strings or default
 * dates.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class BookingAddToCalendarModel
    {
        /// <summary>
        /// Destination, Origin and OutboundFlight are dereferenced directly, so they must be set.
        /// Only InboundFlight may be null.
        /// </summary>
        public BookingAddToCalendarModel(ResponseTravelModel responseTravelModel)
        {
            InboundFlight = responseTravelModel.InboundFlight;
            FlightType = responseTravelModel.FlightType;
            Type = responseTravelModel.Type;
            Status = responseTravelModel.Status;
            DestinationDisplayText = responseTravelModel.Destination.DisplayText;
            OriginDisplayText = responseTravelModel.Origin.DisplayText;
            OutboundFlightDeparture = responseTravelModel.OutboundFlight.Departure;
            OutboundFlightArrival = responseTravelModel.OutboundFlight.Arrival;
            OutboundFlightTimetable = responseTravelModel.OutboundFlight?.Timetable ?? string.Empty;
            InboundFlightTimetable = responseTravelModel.InboundFlight?.Timetable ?? string.Empty;
            // Without an inbound flight these are default(DateTime), not null, because the target
            // properties are non-nullable DateTime.
            InboundFlightDeparture = responseTravelModel.InboundFlight?.Departure ?? default;
            InboundFlightArrival = responseTravelModel.InboundFlight?.Arrival ?? default;
            DestinationId = responseTravelModel.Destination.Id;
            OriginId = responseTravelModel.Origin.Id;
            // Unlike the inbound duration, this has no empty-string fallback, so a missing
            // outbound duration stays null here.
            OutboundFlightDuration = responseTravelModel.OutboundFlight?.Duration;
            InboundFlightDuration = responseTravelModel.InboundFlight?.Duration ?? string.Empty;
            // A response without calendar events gets a fresh empty list, so CalendarEvents is not
            // null after this constructor.
            CalendarEvents = responseTravelModel.CalendarEvents ?? new List<CalendarEvent>();
        }

        public BookingAddToCalendarModel(StandbyRequestBuilderModel standbyRequestBuilder)
        {
            InboundFlight = standbyRequestBuilder.InboundFlight;
            FlightType = standbyRequestBuilder.FlightType;
            Type = standbyRequestBuilder.TravelType;
            // Status is fixed to Pending whatever the builder holds, and CalendarEvents starts as
            // an empty list.
            Status = TravelStatus.Pending;
            DestinationDisplayText = standbyRequestBuilder.DestinationAirport.DisplayText;
            OriginDisplayText = standbyRequestBuilder.OriginAirport.DisplayText;
            OutboundFlightDeparture = standbyRequestBuilder.OutboundFlight.Departure;
            OutboundFlightArrival = standbyRequestBuilder.OutboundFlight.Arrival;
            OutboundFlightTimetable = standbyRequestBuilder.OutboundFlight?.Timetable ?? string.Empty;
            InboundFlightTimetable = standbyRequestBuilder.InboundFlight?.Timetable ?? string.Empty;
            InboundFlightDeparture = standbyRequestBuilder.InboundFlight?.Departure ?? default;
            InboundFlightArrival = standbyRequestBuilder.InboundFlight?.Arrival ?? default;
            DestinationId = standbyRequestBuilder.DestinationAirport.Id;
            OriginId = standbyRequestBuilder.OriginAirport.Id;
            OutboundFlightDuration = standbyRequestBuilder.OutboundFlight.Duration;
            InboundFlightDuration = standbyRequestBuilder.InboundFlight?.Duration ?? string.Empty;
            CalendarEvents = new List<CalendarEvent>();
        }

        /// <summary>
        /// Typed as object; it holds whichever inbound flight object the source had, or null.
        /// </summary>
        public object InboundFlight { get; set; }

        public FlightType FlightType { get; set; }

        public TravelType Type { get; set; }

        public TravelStatus Status { get; set; }

        public string DestinationDisplayText { get; set; }

        public string OriginDisplayText { get; set; }

        public DateTime OutboundFlightDeparture { get; set; }

        public DateTime OutboundFlightArrival { get; set; }

        public string OutboundFlightTimetable { get; set; }

        public string InboundFlightTimetable { get; set; }

        public DateTime InboundFlightDeparture { get; set; }

        public DateTime InboundFlightArrival { get; set; }

        public string DestinationId { get; set; }

        public string OriginId { get; set; }

        public string OutboundFlightDuration { get; set; }

        public string InboundFlightDuration { get; set; }

        public List<CalendarEvent> CalendarEvents { get; set; } = new List<CalendarEvent>();
    }
}
