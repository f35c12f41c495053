/*
 * One chosen answer in a facility report. It links the facility, the question and the selected
 * possible answer by their ids.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class AnswerDto
    {
        public long Id { get; set; }
        public long FacilityId { get; set; }
        public long QuestionId { get; set; }
        public long PossibleAnswerId { get; set; }
    }
}
