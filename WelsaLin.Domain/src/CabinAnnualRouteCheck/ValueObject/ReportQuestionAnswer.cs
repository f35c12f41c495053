/*
 * Links a question to the answer id chosen for it.
 */
namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class ReportQuestionAnswer
    {
        public int QuestionId { get; set; }

        public int AnswerId { get; set; }
    }
}
