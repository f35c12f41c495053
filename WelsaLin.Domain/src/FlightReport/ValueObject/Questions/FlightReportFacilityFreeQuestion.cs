/*
 * Describes a sub-question with a number value kept as text, an optional default and a visibility
 * flag.
 */
namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    public class FlightReportFacilityFreeQuestion
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public string NumberValue { get; set; }
        public int? DefaultValue { get; set; }
        public bool IsVisible { get; set; }
    }
}
