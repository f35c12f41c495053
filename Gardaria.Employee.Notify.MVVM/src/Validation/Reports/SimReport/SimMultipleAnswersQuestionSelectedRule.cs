/*
 * Passes when a SimMultipleAnswersQuestion has at least a set number of answers selected; a null
 * value fails.
 */
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.SimReport
{
    public class SimMultipleAnswersQuestionSelectedRule<T>
        : IValidationRule<T>
    {
        private readonly int _minNumber;

        /// <summary>
        /// minNumber defaults to 1; with 2, answers selected as [yes, no, yes] count 2 and pass,
        /// and [yes, no, no] fail.
        /// </summary>
        public SimMultipleAnswersQuestionSelectedRule(int minNumber = 1) {
            _minNumber = minNumber;
        }

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            var question = value as SimMultipleAnswersQuestion;

            return question.Answers.Count(answer => answer.IsSelected) >= _minNumber;
        }
    }
}
