/*
 * Passes when at least a minimum number of answers with a given Id are selected across all
 * sub-questions of a multiple-answer question, and a null value fails.
 */
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimReport
{
    public class SimMultipleQuestionsAnsweredsSelectedRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        private readonly int _minNumber;
        private readonly int _answerId;
        public SimMultipleQuestionsAnsweredsSelectedRule(int answerId, int minNumber = 1)
        {
            _answerId = answerId;
            _minNumber = minNumber;
        }

        public bool Check(T value)
        {
            if (value == null) return false;
            // For example, answerId 3 with minNumber 2 passes if answer 3 is selected in two
            // sub-questions. minNumber defaults to 1.
            return (value as SimMultipleAnswersQuestion).Questions.SelectMany(q => q.Value.Answers).Count(answer => answer.Id == _answerId && answer.IsSelected) >= _minNumber;
        }

    }
}
