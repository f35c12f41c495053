/*
 * One trainee's report: the chosen answers, the free-text answers and the attached files.
 */
using System.Collections.Generic;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class CabinAnnualRouteCheckReport
    {
        public Trainee Trainee { get; set; }

        public IEnumerable<ReportQuestionAnswer> Answers { get; set; }

        public IEnumerable<ReportQuestionFreeAnswer> FreeAnswers { get; set; }

        public IEnumerable<ReportFiles> Files { get; set; }
    }
}
