using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// A line check question as received from the service. Each question carries its section, so
    /// the sections are rebuilt from the question list; nested Questions hold sub-questions.
    /// </summary>
    public class ResponseLineCheckQuestion
    {
        public int Id { get; set; }
        public int DisplayOrder { get; set; }
        public string QuestionText { get; set; }
        public ResponseLineCheckSections Section { get; set; }
        public List<ResponseLineCheckQuestion> Questions { get; set; }
        public List<ResponseLineCheckQualification> Qualifications { get; set; }
    }
}
