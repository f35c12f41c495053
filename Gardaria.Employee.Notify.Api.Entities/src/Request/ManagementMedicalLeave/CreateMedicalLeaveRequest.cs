/*
 * New medical leave for one crew member: country, begin and end date, attached files as name and
 * content pairs, and whether crew control is notified.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave
{
    [ExcludeFromCodeCoverage]
    public class CreateMedicalLeaveRequest
    {
        public int CrewId { get; set; }
        public string Country { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public IEnumerable<MedicalLeaveFileRequest> Files { get; set; }
        public bool NotifyToCrewControl { get; set; }
    }
}
