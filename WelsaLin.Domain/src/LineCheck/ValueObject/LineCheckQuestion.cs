using System.Collections.Generic;

namespace WelsaLin.Domain.LineCheck.ValueObject
{
    /// <summary>
    /// A line-check question with its possible ratings and sub-questions; Section is the section it
    /// belongs to, without that section's own question list.
    /// </summary>
    public class LineCheckQuestion
    {
        public string Id { get; set; }

        public int DisplayOrder { get; set; }

        public string QuestionText { get; set; }

        public string SectionId { get; set; }

        public LineCheckSection Section { get; set; }

        public List<LineCheckQuestion> Questions { get; set; }

        public List<LineCheckQualification> Qualifications { get; set; }
    }
}
