using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.SimulatorReport
{
    /// <summary>
    /// Report section grouping questions under an id, title and code.
    /// </summary>
    public class Section
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Code { get; set; }

        public List<Question> Questions { get; set; }
    }
}
