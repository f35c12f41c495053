/*
 * Builds grouped question models for an improvement check from its sections, and turns answered
 * models back into report answer entities. Each section becomes a group keyed by its text, each
 * question carries its answer models and its sub-questions sorted by DisplayOrder, and the same
 * validation text is passed to every question. On the way back, groups are flattened, top-level
 * answers come first and answered sub-questions follow.
 */
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Services.Validation;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public static class QuestionModelExtensions
    {
        public static QuestionModel ToModel(this Question context, string validationText) =>
            new QuestionModel(context, validationText)
            {
                PossibleAnswers = context.PossibleAnswers.ToModel(),
                SubQuestions = context.SubQuestions.OrderBy(q => q.DisplayOrder).ToSubQuestionModel()
            };
        /// <summary>
        /// ToList materializes the models so the view binds to, and later reads back, the same
        /// instances; a lazy Select would create fresh ones on each pass.
        /// </summary>
        public static IEnumerable<QuestionModel> ToModel(this IEnumerable<Question> context, string validationText) =>
            context.Select(q => q.ToModel(validationText)).ToList();

        public static ReportQuestionAnswer ToEntity(this QuestionModel context) =>
            new ReportQuestionAnswer
            {
                QuestionId = context.Entity.Id,
                PossibleAnswerId = context.SelectedAnswer.Value.Entity.Id
            };

        public static ReportQuestionFreeAnswer ToEntity(this FreeQuestionModel context) =>
            new ReportQuestionFreeAnswer
            {
                QuestionId = context.Entity.Id,
                Text = context.Answer.Value
            };

        public static IEnumerable<ReportQuestionAnswer> ToEntity(this IEnumerable<QuestionModel> context)
        {
            // Every top-level question is converted, but sub-questions only when answered: two
            // questions with three sub-questions each, one of them answered, yield three entities.
            var result = context.Select(ToEntity).ToList();
            result.AddRange(context
                                .SelectMany(sq => sq.SubQuestions)
                                .Where(sq => sq.SelectedAnswer.Value != null)
                                .ToEntity().ToList());

            return result;
        }

        public static IEnumerable<ReportQuestionAnswer> ToEntity(
            this MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> context) =>
            context.SelectMany(q => q).ToEntity().ToList();

        public static ObservableGroupCollection<string, QuestionModel> ToGroupQuestionModel(this SectionCcic section,
            string validationText) =>
            new ObservableGroupCollection<string, QuestionModel>(section.Text,
                section.Questions.ToModel(validationText));

        public static MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>>
            ToGroupQuestionModel(this IEnumerable<SectionCcic> section, string validationText) =>
            section.Select(q => q.ToGroupQuestionModel(validationText)).ToMvxObservableCollection();
    }
}
