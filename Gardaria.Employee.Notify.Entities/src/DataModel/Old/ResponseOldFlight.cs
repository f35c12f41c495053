/*
 * Flight leg record in which flight number, carrier and expected passengers are strings; each end
 * has a scheduled time and a local scheduled time that cannot be null, plus a nullable time with
 * its Local variant and a type label.
 */
using System;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Old
{
    public class ResponseOldFlight : NotifyBaseEntity
    {
        public DateTime FlightDate { get; set; }
        
        public string FlightNumber { get; set; }

        public string Departure { get; set; }

        public string Arrival { get; set; }

        public string LegCode { get; set; }

        public string Carrier { get; set; }

        public string AircraftType { get; set; }

        public string ExpectedPax { get; set; }

        public string RegistrationId { get; set; }

        /// <summary>
        /// Non-nullable, so a scheduled time that is never set reads as DateTime.MinValue.
        /// </summary>
        public DateTime DepartureScheduledTime { get; set; }

        public DateTime DepartureScheduledTimeLocal { get; set; }

        public DateTime? DepartureTime { get; set; }

        public DateTime? DepartureTimeLocal { get; set; }

        public string DepartureTimeType { get; set; }

        public DateTime ArrivalScheduledTime { get; set; }

        public DateTime ArrivalScheduledTimeLocal { get; set; }

        public DateTime? ArrivalTime { get; set; }

        public DateTime? ArrivalTimeLocal { get; set; }

        public string ArrivalTimeType { get; set; }
    }
}
