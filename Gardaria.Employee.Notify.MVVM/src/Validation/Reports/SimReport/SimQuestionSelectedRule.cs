/*
 * Passes when the SIM question has at least one selected answer, so a null value or a question
 * with no answers fails.
 */
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimReport
{
    public class SimQuestionSelectedRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null) return false;
            return (value as SimQuestion).Answers.Any(answer => answer.IsSelected);
        }
    }
}
