/*
 * Links a question to a typed free-text value.
 */
namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class ReportQuestionFreeAnswer
    {
        public int QuestionId { get; set; }

        public string Value { get; set; }
    }
}
