/*
 * Models a sub-question with its answer choices and a single selected answer, and converts
 * answered sub-questions into report answer entities. Completeness means an answer is chosen;
 * validity comes from the SelectedAnswer wrapper, which gets no rules in the constructor. Clone
 * builds a copy whose selection points into its own cloned answers.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Validation;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public class SubQuestionModel : MvxNotifyPropertyChanged, System.ICloneable
    {
        object System.ICloneable.Clone() => Clone();

        public virtual SubQuestionModel Clone()
        {
            var result = (SubQuestionModel) base.MemberwiseClone();
            result.Entity = Entity.Clone();
            result.PossibleAnswers = PossibleAnswers.Clone().ToList();
            result.SelectedAnswer = SelectedAnswer.Clone();
            // The selection is re-pointed at the first pressed cloned answer, so the copy holds no
            // reference into the source's answers; with none pressed it becomes null.
            result.SelectedAnswer.Value = result.PossibleAnswers.FirstOrDefault(c => c.Pressed);

            return result;
        }

        public Question Entity { get; private set; }

        public IEnumerable<SubQuestionAnswerModel> PossibleAnswers { get; set; }
        
        public ValidatableObject<SubQuestionAnswerModel> SelectedAnswer { get; set; }

        public SubQuestionModel(Question entity)
        {
            Entity = entity;
            
            // Only SelectedAnswer is created here; PossibleAnswers stays null until assigned, as
            // ToSubQuestionModel does, and Clone needs it assigned.
            SelectedAnswer = new ValidatableObject<SubQuestionAnswerModel>();
        }

        public bool IsCompleted => SelectedAnswer.Value != null;

        public bool IsValid => SelectedAnswer.IsValid;

        public bool Validate()
        {
            return SelectedAnswer.Validate();
        }
    }
    
    public static class SubQuestionModelExtensions
    {
        public static SubQuestionModel ToSubQuestionModel(this Question context) =>
            new SubQuestionModel(context)
            {
                PossibleAnswers = context.PossibleAnswers.ToSubQuestionAnswerModel()
            };
        
        public static IEnumerable<SubQuestionModel> ToSubQuestionModel(this IEnumerable<Question> context) =>
            context.Select(ToSubQuestionModel).ToList();

        public static ReportQuestionAnswer ToEntity(this SubQuestionModel context) =>
            new ReportQuestionAnswer
            {
                QuestionId = context.Entity.Id,
                PossibleAnswerId = context.SelectedAnswer.Value.Entity.Id
            };

        public static IEnumerable<ReportQuestionAnswer> ToEntity(this IEnumerable<SubQuestionModel> context) =>
            context.Select(ToEntity).ToList();
    }
}
