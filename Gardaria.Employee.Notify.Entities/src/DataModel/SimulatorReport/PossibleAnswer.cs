/*
 * Answer option of a report question: id, code and title.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.SimulatorReport
{
    public class PossibleAnswer
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }
    }
}
