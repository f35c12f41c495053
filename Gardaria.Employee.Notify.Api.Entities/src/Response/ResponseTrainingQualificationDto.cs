using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// A crew member's name, rank type code and the ids of their training qualifications.
    /// </summary>
    public class ResponseTrainingQualificationDto
    {
        public string CrewName { get; set; }
        public string CrewRankTypeCode { get; set; }
        public List<int> TrainingQualifications { get; set; }
    }
}
