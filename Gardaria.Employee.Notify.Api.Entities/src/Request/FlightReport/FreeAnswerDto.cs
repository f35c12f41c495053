/*
 * Stored free answer tied to a facility and a question, with an optional numeric value, a default
 * value and a visibility flag.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FreeAnswerDto
    {
        public long Id { get; set; }
        public long FacilityId { get; set; }
        public long QuestionId { get; set; }
        public long? NumberValues { get; set; }
        public long DefaultValue { get; set; }
        public bool IsVisible { get; set; }
    }
}
