/*
 * Carries display data for one flight entry in a booking calendar. It holds the linked
 * CalendarEvent, the dates, airport names and codes, times, duration, flight type and a
 * cancellation flag.
 */
using System;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enums;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class BookingCalendarEvent
    {
        public CalendarEvent CalendarEvent { get; set; }

        public DateTime DepartureDate { get; set; }

        public DateTime ArrivalDate { get; set; }

        public string OriginAirportName { get; set; }

        public string OriginAirportIata { get; set; }

        public string DestinationAirportName { get; set; }

        public string DestinationAirportIata { get; set; }

        public string FlightDepartureTime { get; set; }

        public string FlightArrivalTime { get; set; }

        public string FlightDuration { get; set; }

        public FlightType FlightType { get; set; }

        public bool IsFlightCancelled { get; set; }

        /// <summary>
        /// Fixed image file names, identical for every instance, for the departure and arrival
        /// icons.
        /// </summary>
        public string DepartureImage { get => "despegue-del-avion.svg"; }

        public string ArrivalImage { get => "aterrizaje-de-avion.svg"; }
    }
}
