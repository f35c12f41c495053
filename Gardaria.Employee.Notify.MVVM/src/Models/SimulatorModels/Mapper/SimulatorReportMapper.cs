/*
 * Converts data-layer simulator report sections into bindable section models wrapped for
 * validation. Each section's questions are split by IsFreeQuestion. Free questions become
 * text-entry models with a non-empty-text rule. The other questions become single-choice models
 * with a selected-answer rule, or multiple-choice models with no rule when the section code is the
 * notices code. Answers and nested sub-questions are copied into answer and question models that
 * carry the parent question's id.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.SimulatorReport;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels.Mapper
{
    public static class SimulatorReportMapper
    {
        /// <summary>
        /// Section code that switches non-free questions to the multiple-choice model.
        /// </summary>
        private const string NoticesSectionCode = "NOTICES";

        /// <summary>
        /// ToList builds the models once, so callers get stable instances whose selection state
        /// survives repeated enumeration.
        /// </summary>
        public static IEnumerable<SimulatorReportSecctionModel> GetSectionsModels(
            this IEnumerable<SimulatorReportSection> sections)
        {
            return sections.Select(GetSectionModels).ToList();
        }

        private static SimulatorReportSecctionModel GetSectionModels(SimulatorReportSection section)
        {
            return new SimulatorReportSecctionModel
            {
                Title = section.Title,
                Code = section.Code,
                Questions = section.Code == NoticesSectionCode
                    ? section.Questions.Where(q => !q.IsFreeQuestion).Select(GetMultiQuestionModel).ToList()
                    : section.Questions.Where(q => !q.IsFreeQuestion).Select(GetValidationQuestionModel).ToList(),
                FreeQuestions = section.Questions.Where(q => q.IsFreeQuestion).Select(GetFreeValidationQuestionModel).ToList()
            };
        }

        private static ValidatableObject<SimulatorReportFreeQuestionModel> GetFreeValidationQuestionModel(
            SimulatorReportQuestion question)
        {
            var model = new ValidatableObject<SimulatorReportFreeQuestionModel>();
            // The answer starts as an empty string; the section model tests free answers with
            // string.IsNullOrEmpty, so both empty and null count as unanswered.
            model.Value = new SimulatorReportFreeQuestionModel() { Value= string.Empty };
            model.Validations.Add(new SimulatorFreeAnswersRule
            { ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish });
            model.Value.IsVisible = true;
            model.Value.IsEnabled = true;
            model.Value.Title = question.Title;
            model.Value.QuestionId = question.Id;
            model.Value.Code = question.Code;
            return model;
        }

        /// <summary>
        /// No validation rule is added here, unlike GetValidationQuestionModel, so the section's
        /// completeness check treats this question as complete even with nothing selected.
        /// </summary>
        private static ValidatableObject<SimulatorReportQuestionModel> GetMultiQuestionModel(
            SimulatorReportQuestion question)
        {
            var model = new ValidatableObject<SimulatorReportQuestionModel>
            {
                Value = new SimulatorReportQuestionMultipleChoiceModel
                {
                    PossibleAnswers = question.Answers.Select(a => GetAnswerModel(question, a)).ToList(),
                    SelectedAnswers = Enumerable.Empty<object>().ToList()
                },
            };

            FillQuestionCommonInformation(model, question);

            return model;
        }

        /// <summary>
        /// Shared by the single- and multiple-choice builders through IValidity. Questions are
        /// marked visible because the section's completeness and change checks only consider
        /// visible questions.
        /// </summary>
        private static void FillQuestionCommonInformation(IValidity<SimulatorReportQuestionModel> questionModel,
            SimulatorReportQuestion question)
        {
            questionModel.Value.IsVisible = true;
            questionModel.Value.IsEnabled = true;
            questionModel.Value.Title = question.Title;
            // A question without sub-questions gets a null Questions list, which the question
            // model's Validate treats as valid.
            questionModel.Value.Questions = question.Questions?.Select(GetQuestionModel).ToList();
            questionModel.Value.QuestionId = question.Id;
            questionModel.Value.Code = question.Code;
        }

        private static ValidatableObject<SimulatorReportQuestionModel> GetValidationQuestionModel(
            SimulatorReportQuestion question)
        {
            // The selected-answer rule makes the section's Validate and completeness checks
            // require an answer.
            var model = new ValidatableObject<SimulatorReportQuestionModel>
            {
                Value = new SimulatorReportQuestionModel
                {
                    PossibleAnswers = question.Answers.Select(a => GetAnswerModel(question, a)).ToList()
                },
                Validations = { new SimulatorSelectedAnswersRule { ValidationMessage = AppResources.Report_Error_EmptySelect_OnlyEnglish } }
            };

            FillQuestionCommonInformation(model, question);

            return model;
        }

        /// <summary>
        /// Sub-questions are not wrapped for validation and keep IsVisible and IsEnabled false; the
        /// parent's Validate checks their answers.
        /// </summary>
        private static SimulatorReportQuestionModel GetQuestionModel(SimulatorReportQuestion question)
        {
            return new SimulatorReportQuestionModel
            {
                Title = question.Title,
                QuestionId = question.Id,
                Code = question.Code,
                PossibleAnswers = question.Answers.Select(a => GetAnswerModel(question, a)).ToList()
            };
        }

        /// <summary>
        /// The owning question's id is copied into each answer so a selected answer can be traced
        /// back to its question.
        /// </summary>
        private static SimulatorReportPossibleAnswerModel GetAnswerModel(SimulatorReportQuestion question,
            SimulatorReportPossibleAnswer answer)
        {
            return new SimulatorReportPossibleAnswerModel
            {
                Title = answer.Title, Id = answer.AnswerId, QuestionId = question.Id, 
                Color = answer.Color, Code = answer.Code
            };
        }
    }
}
