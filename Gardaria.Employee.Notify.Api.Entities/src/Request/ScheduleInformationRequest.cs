/*
 * A crew id with begin and end dates held as strings, so callers supply the format.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class ScheduleInformationRequest
    {
        public int CrewId { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
    }
}
