/*
 * Incident category with a string Id, display order, SendAlert and Deprecated flags, and its own
 * nested list of Incidents.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class IncidentType
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public int DisplayOrder { get; set; }
        public bool SendAlert { get; set; }
        public bool Deprecated { get; set; }
        public List<Incident> Incidents { get; set; }
    }
}
