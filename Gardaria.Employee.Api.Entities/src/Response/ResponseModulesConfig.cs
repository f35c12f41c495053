/*
 * Returns module switches separately for staff and crew; each ModuleConfig has a string Name with
 * independent enabled and visible flags, so a module can be visible yet disabled.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseModulesConfig
    {
        public List<ModuleConfig> StaffModules { get; set; }
        public List<ModuleConfig> CrewModules { get; set; }
    }

    public class ModuleConfig
    {
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }
    }
}
