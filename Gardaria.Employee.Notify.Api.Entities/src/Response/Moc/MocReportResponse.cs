/*
 * Report data for an aircraft and station, with status, dates and attached files. The constructor
 * starts Files as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    public class MocReportResponse
    {
        public string AircraftCode { get; set; }
        public string PilotCode { get; set; }
        public string Description { get; set; }
        public string Parking { get; set; }
        public string Station { get; set; }
        public string Status { get; set; }
        public DateTime? TechnicianArrival { get; set; }
        public DateTime? CreationDate { get; set; }
        public List<MocFileResponse> Files { get; set; }

        public MocReportResponse()
        {
            // Each instance gets its own new empty List, so Files can be enumerated or added to
            // without a null check unless a caller assigns null.
            Files = Enumerable.Empty<MocFileResponse>().ToList();
        }
    }

}
