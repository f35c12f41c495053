/*
 * Describes a question with a default answer, a list of possible answers and a list of free
 * sub-questions, each carrying its own QuestionId and Order.
 */
using System.Collections.Generic;
namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    public class FlightReportFacilityQuestion
    {
        public int QuestionId { get; set; }
        public string Code { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public FlightReportFacilityAnswer DefaultAnswer { get; set; }
        public List<FlightReportFacilityFreeQuestion> SubQuestions { get; set; }
        public List<FlightReportFacilityAnswer> PossibleAnswers { get; set; }
    }

}
