/*
 * One line-check answer, linking a question id to the qualification chosen for it.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request
{
    [ExcludeFromCodeCoverage]
    public class AnswerRequest
    {
        public int QuestionId { get; set; }

        public int QualificationId { get; set; }
    }
}
