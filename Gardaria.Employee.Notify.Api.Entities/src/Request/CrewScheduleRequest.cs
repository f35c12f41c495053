/*
 * Schedule query for one crew member on one activity date, together with a RotationDetail that
 * gives a rotation number and its date. RotationDetails stays null unless it is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class CrewScheduleRequest
    {
        public int CrewId { get; set; }

        public DateTime ActivityDate { get; set; }

        public RotationDetail RotationDetails { get; set; }
    }
 
    public class RotationDetail
    {
        public long RotationNumber { get; set; }
        public DateTime RotationDate { get; set; }
    }
}
