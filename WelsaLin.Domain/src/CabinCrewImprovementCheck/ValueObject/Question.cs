/*
 * A questionnaire question that may nest subquestions and offers possible answers. Clone copies
 * the question and gives the copy new lists for both sequences.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.CrossCutting;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class Question : System.ICloneable
    {
        object System.ICloneable.Clone()
        {
            return Clone();
        }

        public virtual Question Clone()
        {
            // MemberwiseClone shares the sequence references, so the next two lines replace them;
            // the strings and value fields need no replacement.
            var questionClone = (Question)MemberwiseClone();
            questionClone.SubQuestions = SubQuestions.Clone().ToList();
            questionClone.PossibleAnswers = PossibleAnswers.Clone().ToList();
            return questionClone;
        }

        public int Id { get; set; }

        public int? SectionId { get; set; }

        public string Code { get; set; }

        public string Text { get; set; }

        public byte DisplayOrder { get; set; }

        /// <summary>
        /// A single Score here, where the annual route check question has Divisor and Weighting.
        /// </summary>
        public int? Score { get; set; }

        public IEnumerable<Question> SubQuestions { get; set; }

        public IEnumerable<PossibleAnswer> PossibleAnswers { get; set; }
    }
}
