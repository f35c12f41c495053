/*
 * Typed answer to a simulator question, given as a question id and a text value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportFreeAnswerDto
    {
        public int QuestionId { get; set; }

        public string Value { get; set; }
    }
}
