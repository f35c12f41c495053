/*
 * Facility question with its free sub-questions and possible answers; both lists are mapped with
 * Select, so they must be non-null.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FacilityQuestionRequest
    {
        public int Id { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public List<FacilityFreeQuestionRequest> SubQuestions { get; set; }
        public List<FacilityAnswerRequest> PossibleAnswers { get; set; }
    }
}
