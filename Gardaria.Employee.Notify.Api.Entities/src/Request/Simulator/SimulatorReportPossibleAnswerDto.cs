/*
 * Possible answer shown for a simulator question, with an id, a code, a title and a color string.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportPossibleAnswerDto
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Title{ get; set; }

        public string Color { get; set; }
    }
}
