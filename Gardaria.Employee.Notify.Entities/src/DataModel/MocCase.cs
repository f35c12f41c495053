/*
 * MOC case as read back: aircraft, pilot, description, parking, station, status, two optional
 * timestamps and the attached files.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocCase
    {
        public string AircraftCode { get; set; }
        public string PilotCode { get; set; }
        public string Description { get; set; }
        public string Parking { get; set; }
        public string Station { get; set; }
        public string Status { get; set; }
        public DateTime? TechnicalArrivalDateTime { get; set; }
        public DateTime? ReportCreatedDateTime { get; set; }
        public List<MocDetailFile> Files { get; set; }

        public MocCase()
        {
            // Starts Files as an empty list, so callers can add to it or iterate over it without a
            // null check.
            Files = Enumerable.Empty<MocDetailFile>().ToList();
        }

    }
}
