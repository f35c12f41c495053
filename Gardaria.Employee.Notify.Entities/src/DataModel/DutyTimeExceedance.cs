/*
 * Stored report of a flight whose duty time was exceeded. It holds the names of three crew roles,
 * the aircraft, departure and arrival times, the overrun as OverDutyTime, comments, a signature
 * string and whether commander discretion applied. All time values are nullable TimeSpan, so any
 * of them may be missing.
 */
using System;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class DutyTimeExceedance : NotifyBaseEntity
    {
        public DateTime? ReportDate { get; set; }

        public string FlightNumber { get; set; }
        public string CpName { get; set; }
        public string FoName { get; set; }
        public string JcName { get; set; }
        public string Aircraft { get; set; }
        public TimeSpan? DepartureTime { get; set; }
        public TimeSpan? ArrivalTime { get; set; }
        public TimeSpan? OverDutyTime { get; set; }
        public string Comments { get; set; }
        public string Signature { get; set; }
        public bool CommanderDiscretionApply { get; set; }
    }
}
