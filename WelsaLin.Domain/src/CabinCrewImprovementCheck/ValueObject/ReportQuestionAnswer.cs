/*
 * Links a question to the possible answer id chosen for it.
 */
namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class ReportQuestionAnswer
    {
        public int QuestionId { get; set; }

        public int PossibleAnswerId { get; set; }
    }
}
