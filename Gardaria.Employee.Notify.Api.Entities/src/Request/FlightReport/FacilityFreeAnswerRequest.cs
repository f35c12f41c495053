/*
 * Free-text answer to a sub-question, linked by QuestionId and held as a string.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FacilityFreeAnswerRequest
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public string Answer { get; set; }
    }
}
