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
        /// The only constructor here needs both dates. CrewId has to be set afterwards.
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
