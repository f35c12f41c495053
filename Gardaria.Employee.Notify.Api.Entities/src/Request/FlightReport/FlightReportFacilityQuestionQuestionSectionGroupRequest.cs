/*
 * Places a question in a section with an order, a title and an optional default answer; the mapper
 * reads only Question and DefaultAnswer.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FlightReportFacilityQuestionQuestionSectionGroupRequest
    {
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public FacilityQuestionRequest Question { get; set; }
        public FacilityAnswerRequest DefaultAnswer { get; set; }
    }
}
