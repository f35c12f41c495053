using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.SimReport
{
    public static class SimCheckBoxQuestionMapper
    {
        /// <summary>
        /// Convert SIM Check Box Question Entity To Model
        /// </summary>
        /// <param name="question"></param>
        /// <returns></returns>
        public static SimCheckBoxQuestion ConvertCheckBoxQuestion(SimQuestion question)
        {
            // A null entry becomes a null model, so the output list keeps the same positions and
            // count as the input.
            if (question == null)
                return null;

            // The conversion recurses into child questions with no depth limit; a null child list
            // leaves Questions null instead of empty.
            var questions = ConvertCheckBoxQuestions(question.Questions)?.ToObservableCollection();
            
            return new SimCheckBoxQuestion
            {
                QuestionId = question.Id,
                QuestionTitle = question.QuestionTitle,
                Questions = questions
            };
        }

        /// <summary>
        /// Convert SIM Check Box Questions Entities Collection To Models Collection
        /// </summary>
        /// <param name="questions"></param>
        /// <returns></returns>
        public static IEnumerable<SimCheckBoxQuestion> ConvertCheckBoxQuestions(IReadOnlyCollection<SimQuestion> questions)
        {
            if (questions == null)
                return null;

            return questions.Select(ConvertCheckBoxQuestion).ToList();
        }
    }
}
