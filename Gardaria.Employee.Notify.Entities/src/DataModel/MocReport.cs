/*
 * MOC report to submit. It carries the MocCase fields except Status, and its files are raw bytes
 * in MocFile rather than strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocReport
    {
        public string AircraftCode { get; set; }
        public string PilotCode { get; set; }
        public string Description { get; set; }
        public string Parking { get; set; }
        public string Station { get; set; }
        public DateTime? TechnicalArrivalDateTime { get; set; }
        public DateTime? ReportCreatedDateTime { get; set; }
        public List<MocFile> Files { get; set; }

        public MocReport()
        {
            // Starts with an empty file list, so Files is not null after construction unless it is
            // reassigned.
            Files = Enumerable.Empty<MocFile>().ToList();
        }
    }
}
