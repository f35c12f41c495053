/*
 * Passes when any child in a SimCheckBoxQuestion's Questions is checked; the parent's own
 * IsChecked is not read.
 */
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimReport
{
    public class SimCheckBoxMultipleCheckedRule<T>
        : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            var question = value as SimCheckBoxQuestion;

            // Any returns false on an empty Questions list, so a question with no children fails.
            return question.Questions.Any(q => q.IsChecked);
        }
    }
}
