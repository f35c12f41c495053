using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.SimReport
{
    public static class SimPickerQuestionMapper
    {
        /// <summary>
        /// Convert SIM Picker Questions To Model
        /// </summary>
        /// <param name="questions"></param>
        /// <returns></returns>
        public static IEnumerable<SimPickerQuestion> ConvertPickerQuestions(IEnumerable<SimQuestion> questions)
        {
            if (questions == null)
                return null;

            return questions.Select(ConvertPickerQuestion).ToList();
        }

        /// <summary>
        /// Convert SIM Picker Question To Model
        /// </summary>
        /// <param name="question"></param>
        /// <returns></returns>
        public static SimPickerQuestion ConvertPickerQuestion(SimQuestion question)
        {
            // A null question maps to null, so the list keeps one entry per input.
            if (question == null)
                return null;

            // A null answer list stays null instead of becoming an empty collection, so bindings
            // must allow for a missing list.
            var answers = ConvertPickerAnswers(question.Answers)?.ToObservableCollection();
            
            return new SimPickerQuestion
            {
                QuestionId = question.Id,
                QuestionTitle = question.QuestionTitle,
                Answers = answers
            };
        }

        /// <summary>
        /// Convert SIM Picker Answer To Model
        /// </summary>
        /// <param name="answers"></param>
        /// <returns></returns>
        public static IEnumerable<SimPickerAnswer> ConvertPickerAnswers(IEnumerable<SimAnswer> answers)
        {
            if (answers == null)
                return null;

            return answers.Select(ConvertPickerAnswer).ToList();
        }

        /// <summary>
        /// Convert SIM Picker Answer To Model
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static SimPickerAnswer ConvertPickerAnswer(SimAnswer answer) =>
            new SimPickerAnswer
            {
                Id = answer.Id,
                Title = answer.Title
            };
    }
}
