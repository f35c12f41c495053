/*
 * A questionnaire question that may nest subquestions and offers possible answers and
 * auto-evaluation settings. Clone copies the question so that the copy's lists can be changed
 * without touching the original.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.CrossCutting;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class Question : System.ICloneable
    {
        object System.ICloneable.Clone()
        {
            return Clone();
        }

        public virtual Question Clone()
        {
            // The MemberwiseClone copy still shares every reference with the original; the next
            // two lines replace two of those references with new lists.
            var questionClone = (Question)MemberwiseClone();
            questionClone.SubQuestions = SubQuestions.Clone().ToList();
            questionClone.PossibleAnswers = PossibleAnswers.Clone().ToList();
            // AutoevaluationConfigurations is not replaced, so the copy and the original share the
            // same sequence.
            return questionClone;
        }

        public int Id { get; set; }

        public int? SectionId { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public byte DisplayOrder { get; set; }

        public int? Divisor { get; set; }

        public int? Weighting { get; set; }

        public IEnumerable<Question> SubQuestions { get; set; }

        public IEnumerable<PossibleAnswer> PossibleAnswers { get; set; }

        public IEnumerable<AutoevaluationConfiguration> AutoevaluationConfigurations { get; set; }
    }
}
