/*
 * Pairs a question id with a numeric value.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport
{
    public class FlightReportFacilityFreeAnswer
    {
        public int QuestionId { get; set; }
        public long NumberValues { get; set; }
    }
}
