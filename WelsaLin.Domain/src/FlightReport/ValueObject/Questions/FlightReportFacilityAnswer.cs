/*
 * Describes one selectable answer, linked to its question by QuestionId and placed by Order.
 */
namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    public class FlightReportFacilityAnswer
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
    }
}
