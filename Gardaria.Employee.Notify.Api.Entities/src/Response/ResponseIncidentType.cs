using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// An incident type with the incidents that can be reported under it.
    /// </summary>
    public class ResponseIncidentType
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int DisplayOrder { get; set; }
        public bool SendAlert { get; set; }
        public bool Deprecated { get; set; }
        public List<ResponseIncident> Incidents { get; set; }
    }

    /// <summary>
    /// One incident of an incident type.
    /// </summary>
    public class ResponseIncident
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int DisplayOrder { get; set; }
        public bool Deprecated { get; set; }
    }
}
