/*
 * One simulator report answer, linking a question id to the chosen possible answer id.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMAnswersRequest
{
    [ExcludeFromCodeCoverage]
    public class SimReportAnswerRequest
    {
        public int QuestionId { get; set; }
        public int PossibleAnswerId { get; set; }
    }
}
