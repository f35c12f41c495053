/*
 * Crew detail for simulator sessions, adding component, role, category and a list of licenses.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class CrewSimulatorDetail : CrewDetail
    {
        public string Component { get; set; }
        public string Role { get; set; }
        public string Category { get; set; }
        public List<string> Licenses { get; set; }
    }
}
