/*
 * Plain data for one selectable answer; YesAnswerCode and FingerAnswerCode name codes that other
 * models compare against as literals.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReportFacilityAnswer
    {
        public const string YesAnswerCode = "Y";
        public const string FingerAnswerCode = "Finger";

        public int AnswerId { get; set; }
        public string Code { get; set; }
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public bool IsSelected { get; set; }

    }
}
