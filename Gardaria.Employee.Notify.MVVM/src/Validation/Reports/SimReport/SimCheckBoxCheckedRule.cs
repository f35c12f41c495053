/*
 * Passes when the value, read as a SimCheckBoxQuestion, has IsChecked set; a null value fails.
 */
using Gardaria.Employee.Notify.MVVM.Models.SimModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimReport
{
    public class SimCheckBoxCheckedRule<T>
        : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            // T is expected to be a SimCheckBoxQuestion, since the as-cast gives null for any
            // other type.
            var question = value as SimCheckBoxQuestion;
            return question.IsChecked;
        }
    }
}
