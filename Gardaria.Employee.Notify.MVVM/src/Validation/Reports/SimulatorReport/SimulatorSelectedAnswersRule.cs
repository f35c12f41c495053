/*
 * Passes once a simulator question has any SelectedAnswer; only whether it is null is checked, not
 * which answer it is.
 */
using Gardaria.Employee.Notify.MVVM.Models.SimulatorModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimulatorReport
{
    public class SimulatorSelectedAnswersRule
        : IValidationRule<SimulatorReportQuestionModel>
    {
        public string ValidationMessage { get; set; }

        public bool Check(SimulatorReportQuestionModel value)
        {
            return value.SelectedAnswer is not null;
        }
    }
}
