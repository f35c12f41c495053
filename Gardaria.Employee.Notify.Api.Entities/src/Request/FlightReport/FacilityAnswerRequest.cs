/*
 * One selectable answer to a facility question; section groups also use it as their default
 * answer.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FacilityAnswerRequest
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
    }
}
