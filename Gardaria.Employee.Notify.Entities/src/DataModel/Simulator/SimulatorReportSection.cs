/*
 * Report section with a title, a code and its list of questions.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    public class SimulatorReportSection
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public List<SimulatorReportQuestion> Questions { get; set; }
    }
}
