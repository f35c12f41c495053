/*
 * Plain data for one condition of a self-evaluation rule, tied to a section and optionally to a
 * question.
 */
namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class AutoevaluationConditional
    {
        public int SectionId { get; set; }

        public int? QuestionId { get; set; }

        public int? MinimumGradeAnserId { get; set; }

        public int? Quantity { get; set; }

        public int? PriorityOrder { get; set; }
    }
}
