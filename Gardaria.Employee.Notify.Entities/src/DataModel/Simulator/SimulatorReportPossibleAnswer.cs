/*
 * Answer option for one report question, linked by QuestionId, with code, title and color.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    public class SimulatorReportPossibleAnswer
    {
        public int QuestionId { get; set; }

        public int AnswerId { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public string Color { get; set; }
    }
}
