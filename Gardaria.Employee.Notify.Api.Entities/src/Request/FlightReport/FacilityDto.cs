/*
 * Facility report for one crew member and one report. It holds the chosen answers as AnswerDto,
 * the typed answers as FreeAnswerDto, the crew id of the last updater and a HasChanges flag.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class FacilityDto
    {
        public long Id { get; set; }
        public int CrewId { get; set; }
        public int ReportId { get; set; }
        public int CrewIdLastUpdate { get; set; }
        public bool HasChanges { get; set; }
        public CrewDto Crew { get; set; }
        public List<AnswerDto> Answers { get; set; }
        public List<FreeAnswerDto> FreeAnswers { get; set; }
    }
}
