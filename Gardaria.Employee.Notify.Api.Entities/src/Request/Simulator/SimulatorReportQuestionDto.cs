/*
 * Simulator report question with its possible answers. SubQuestions holds nested questions of the
 * same type, so a question tree can go to any depth.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportQuestionDto
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public List<SimulatorReportPossibleAnswerDto> PossibleAnswers { get; set; }

        public List<SimulatorReportQuestionDto> SubQuestions { get; set; }
    }
}
