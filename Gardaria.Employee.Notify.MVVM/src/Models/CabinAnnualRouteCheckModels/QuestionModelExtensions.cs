/*
 * Converts cabin route-check questions between domain entities and view models, and turns answered
 * models back into report answer entities. Sections become groups of questions, and each question
 * becomes a QuestionModel holding its possible answers and its sub-questions sorted by display
 * order. On the way back, grouped collections are flattened into questions, and each selected
 * answer becomes an answer record.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public static class QuestionModelExtensions
    {
        public static QuestionModel ToModel(this Question context)
        {
            // Sub-questions are sorted by DisplayOrder before conversion, so the model follows
            // that value rather than the source order.
            return new QuestionModel(context)
            {
                PossibleAnswers = context.PossibleAnswers.ToModel(),
                SubQuestions = context.SubQuestions.OrderBy(q => q.DisplayOrder).ToSubQuestionModel()
            };
        }

        /// <summary>
        /// ToList builds the models once, so enumerating the result again reuses the same instances
        /// and their selected answers.
        /// </summary>
        public static IEnumerable<QuestionModel> ToModel(this IEnumerable<Question> context) => context.Select(ToModel).ToList();

        /// <summary>
        /// AnswerId comes from the chosen option's entity, so the record links the question to an
        /// answer option rather than storing text.
        /// </summary>
        public static ReportQuestionAnswer ToEntity(this QuestionModel context) => new ReportQuestionAnswer
        {
            QuestionId = context.Entity.Id,
            AnswerId = context.SelectedAnswer.Value.Entity.Id
        };

        /// <summary>
        /// The typed text is stored as entered, so an empty or null answer passes through
        /// unchanged.
        /// </summary>
        public static ReportQuestionFreeAnswer ToEntity(this FreeQuestionModel context) => new ReportQuestionFreeAnswer
        {
            QuestionId = context.Entity.Id,
            Value = context.Answer.Value
        };

        /// <summary>
        /// Each question's answer is emitted first, followed by any answered sub-questions;
        /// unanswered sub-questions are skipped. Main answers must be selected or this throws.
        /// </summary>
        public static IEnumerable<ReportQuestionAnswer> ToEntity(this IEnumerable<QuestionModel> context)
        {
            // The input is enumerated twice, so a lazy source would build its models twice.
            var list = context.Select(ToEntity).ToList();
            // This calls the same overload on the answered sub-questions, so their own answered
            // sub-questions are appended too, with the same filter at each level.
            list.AddRange(context
                .SelectMany(sq => sq.SubQuestions)
                .Where(sq => sq.SelectedAnswer.Value != null)
                .ToEntity()
                .ToList());
            return list;
        }

        /// <summary>
        /// Each group is flattened into its questions in group order before conversion.
        /// </summary>
        public static IEnumerable<ReportQuestionAnswer> ToEntity(this MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, Models.CabinAnnualRouteCheckModels.QuestionModel>> context) => context.SelectMany(q => q).ToEntity().ToList();

        /// <summary>
        /// Groups a section's questions under its title for a grouped list.
        /// </summary>
        public static ObservableGroupCollection<string, QuestionModel> ToGroupQuestionModel(this Section section)
            => new ObservableGroupCollection<string, QuestionModel>(section.Title, section.Questions.ToModel());

        /// <summary>
        /// Builds one group per section, in the order the sections arrive.
        /// </summary>
        public static MvvmCross.ViewModels.MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> ToGroupQuestionModel(this IEnumerable<Section> section)
            => section.Select(ToGroupQuestionModel).ToMvxObservableCollection();
    }
}
