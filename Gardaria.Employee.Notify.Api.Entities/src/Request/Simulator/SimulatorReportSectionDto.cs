/*
 * Titled and coded section of a simulator report. It holds a list of questions, and each question
 * may carry sub-questions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportSectionDto
    {
        public string Title { get; set; }

        public string Code { get; set; }

        public List<SimulatorReportQuestionDto> Questions { get; set; }
    }
}
