/*
 * One trainee's report, by id: the chosen answers, the free-text answers and the attached files.
 */
using System.Collections.Generic;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class CabinCrewImprovementCheckReport
    {
        public int TraineeId { get; set; }

        public IEnumerable<ReportQuestionAnswer> Answers { get; set; }

        public IEnumerable<ReportQuestionFreeAnswer> FreeAnswers { get; set; }

        public IEnumerable<ReportFiles> Files { get; set; }
    }
}
