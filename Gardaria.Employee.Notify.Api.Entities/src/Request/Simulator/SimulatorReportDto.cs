/*
 * Simulator report from one trainer about one trainee. It holds the session date and type, course
 * code, attached files, chosen answers, free-text answers and creation time. Each list is null
 * unless it is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Simulator
{
    [ExcludeFromCodeCoverage]
    public class SimulatorReportDto
    {
        public DateTime CreatedOn { get; set; }

        public DateTime SessionDate { get; set; }

        public int TrainerCrewId { get; set; }

        public int TraineeCrewId { get; set; }

        public string CourseCode { get; set; }

        public string SessionType { get; set; }

        public List<SimulatorReportImageDto> FileList { get; set; }

        public List<SimulatorReportAnswerDto> Answers { get; set; }

        public List<SimulatorReportFreeAnswerDto> FreeAnswers { get; set; }
    }
}
