/*
 * Report question with optional answer options and nested child questions.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    public class SimulatorReportQuestion
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public List<SimulatorReportPossibleAnswer> Answers { get; set; }
        public List<SimulatorReportQuestion> Questions { get; set; }

        /// <summary>
        /// True when Answers is null or empty; any answer option makes it false.
        /// </summary>
        public bool IsFreeQuestion => Answers == null || !this.Answers.Any();
    }
}
