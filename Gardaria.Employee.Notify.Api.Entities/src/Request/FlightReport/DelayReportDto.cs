/*
 * Delay report for one flight report and one crew member. It holds a list of DelayAnswerDto
 * entries, a comment and a HasChanges flag, and the list is null unless set.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class DelayReportDto
    {
        public long Id { get; set; }
        public int CrewId { get; set; }
        public long ReportId { get; set; }
        public CrewDto Crew { get; set; }
        public IList<DelayAnswerDto> DelayAnswers { get; set; }
        public string Comment { get; set; }
        public bool HasChanges { get; set; }
    }
}
