/*
 * One leg within a rotation. Dates and times come both as DateTime fields (DepartureScheduledTime,
 * ArrivalScheduledTime) and as strings (FlightDate, DepartureTime, ArrivalTime), each string time
 * paired with a type string. Flight number and block hours are strings, while the carrier is a
 * number.
 */
using System;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities.Flight
{
    public class RotationFlight
    {
        public string FlightDate { get; set; }

        public string FlightNumber { get; set; }

        public string Departure { get; set; }

        public string Arrival { get; set; }

        public string LegCode { get; set; }

        public long Carrier { get; set; }

        public DateTime DepartureScheduledTime { get; set; }

        public string DepartureTime { get; set; }

        public string DepartureTimeType { get; set; }

        public DateTime ArrivalScheduledTime { get; set; }

        public string ArrivalTime { get; set; }

        public string ArrivalTimeType { get; set; }

        public long TripDay { get; set; }

        public string RegistrationId { get; set; }

        public string BlockHours { get; set; }

        public long DHC { get; set; }
    }
}
