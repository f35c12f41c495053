/*
 * One duty-time exceedance record for a flight. It holds the operation date, a short flight
 * number, crew names, aircraft registration, times, comments, the captain's signature and whether
 * commander discretion applies.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Request.ExcessActivityReport_Request
{
    public class DutyTimeExceedance
    {
        public long Id { get; set; }
        public DateTime OperationDate { get; set; }
        public short FlightNumber { get; set; }
        public string CaptainName { get; set; }
        public string FirstOfficerName { get; set; }
        public string PurserName { get; set; }
        public string AircraftRegistration { get; set; }
        /// <summary>
        /// Departure, arrival and excess times are nullable TimeSpan values, so each one may be
        /// absent on its own.
        /// </summary>
        public TimeSpan? DepartureTime { get; set; }
        public TimeSpan? ArrivalTime { get; set; }
        public TimeSpan? ExcessActivityTime { get; set; }
        public string Comments { get; set; }
        public string CaptainSignature { get; set; }
        public DateTime CreatedOn { get; set; }
        public bool CommanderDiscretionApply { get; set; }
    }
}
