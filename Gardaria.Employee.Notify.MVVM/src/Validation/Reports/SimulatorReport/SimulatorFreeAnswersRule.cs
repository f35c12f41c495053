/*
 * Passes when the free-text answer's Value is neither null nor empty; text made only of spaces
 * still passes.
 */
using Gardaria.Employee.Notify.MVVM.Models.SimulatorModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimulatorReport
{
    public class SimulatorFreeAnswersRule
        : IValidationRule<SimulatorReportFreeQuestionModel>
    {
        public string ValidationMessage { get; set; }

        public bool Check(SimulatorReportFreeQuestionModel value)
        {
            return !string.IsNullOrEmpty(value.Value);
        }
    }
}
