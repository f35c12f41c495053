/*
 * Links a question to a typed free-text value.
 */
namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class ReportQuestionFreeAnswer
    {
        public int QuestionId { get; set; }

        public string Text{ get; set; }
    }
}
