using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    /// <summary>
    /// The base type for the medical leave requests, holding a crew id and a date range.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DischargedCrewMedicalLeaveRequest 
    {
        /// <summary>
        /// Leaves CrewId and both dates at their defaults, for derived requests that set them later.
        /// </summary>
        public DischargedCrewMedicalLeaveRequest()
        {
        }

        /// <summary>
        /// Sets both dates. CrewId has to be set afterwards.
        /// </summary>
        public DischargedCrewMedicalLeaveRequest(DateTime beginDate, DateTime endDate)
        {
            BeginDate = beginDate;
            EndDate = endDate;
        }

        public int CrewId { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
