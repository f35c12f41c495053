/*
 * Simulator question with its section, possible answers and an optional MinRequired number.
 * Questions holds child questions of the same type, so questions can nest to any depth.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest
{
    [ExcludeFromCodeCoverage]
    public class QuestionSimRequest
    {
        public int Id { get; set; }
        public int? MinRequired { get; set; }
        public string Title { get; set; }
        public SectionSimRequest Section { get; set; }
        public string Code { get; set; }
        public List<AnswersSimRequest> Answers { get; set; }
        public List<QuestionSimRequest> Questions { get; set; }
    }
}
