using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.SimReport
{
    public static class SimMultipleAnswersQuestionMapper
    {
        /// <summary>
        /// Convert SIM Multiple Answers Question Entity To Model
        /// </summary>
        /// <param name="question"></param>
        /// <returns></returns>
        public static ValidatableObject<SimMultipleAnswersQuestion> ConvertMultipleAnswerQuestion(SimQuestion question)
        {
            // A null question returns null and not an empty wrapper, so the resulting list can
            // hold null entries.
            if (question == null)
                return null;

            var questions = ConvertMultipleAnswerQuestions(question.Questions)?.ToObservableCollection();
            var answers = ConvertMultipleAnswers(question.Answers, question)?.ToObservableCollection();

            // The wrapper gets no validation rules here; MinRequired is only copied across for
            // other code to enforce.
            return new ValidatableObject<SimMultipleAnswersQuestion>
            {
                Value = new SimMultipleAnswersQuestion
                {
                    MinRequired = question.MinRequired,
                    QuestionId = question.Id,
                    QuestionTitle = question.QuestionTitle,
                    Questions = questions,
                    Answers = answers
                }
            };
        }

        /// <summary>
        /// Convert SIM Multiple Answers Questions Entities Collection To Models Collection
        /// </summary>
        /// <param name="questions"></param>
        /// <returns></returns>
        public static IEnumerable<ValidatableObject<SimMultipleAnswersQuestion>> ConvertMultipleAnswerQuestions(
            IEnumerable<SimQuestion> questions)
        {
            if (questions == null)
                return null;

            return questions.Select(ConvertMultipleAnswerQuestion).ToList();
        }

        /// <summary>
        /// Convert SIM Multiple Answer Entities Collection To Models Collection
        /// </summary>
        /// <param name="answers"></param>
        /// <param name="question"></param>
        /// <returns></returns>
        public static IEnumerable<SimMultipleAnswer> ConvertMultipleAnswers(
            IEnumerable<SimAnswer> answers, SimQuestion question)
        {
            if (answers == null)
                return null;

            return answers.Select(a => ConvertMultipleAnswer(a, question)).ToList();
        }

        /// <summary>
        /// Convert SIM Multiple Answer Entity To Model
        /// </summary>
        /// <param name="answer"></param>
        /// <param name="question"></param>
        /// <returns></returns>
        public static SimMultipleAnswer ConvertMultipleAnswer(SimAnswer answer, SimQuestion question) =>
            new SimMultipleAnswer
            {
                AutomationId = $"Report_Sim_{question.SectionId}_{question.Id}_{answer.Title}",
                Id = answer.Id,
                Title = answer.Title,
                Color = answer.Color,
                IsSelected = false
            };
    }
}
