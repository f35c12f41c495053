/*
 * Report question with an id, code, title and the list of answers it offers.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel.SimulatorReport
{
    public class Question
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public List<PossibleAnswer> PossibleAnswers { get; set; }
    }
}
