using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    /// <summary>
    /// Represents a subquestion for CAR Report
    /// </summary>
    public class SubQuestionModel : MvxNotifyPropertyChanged, ICloneable
    {
        #region Constructor

        /// <summary>
        /// Instantiates the model with the corresponding business entities. All of them cannot be null
        /// </summary>
        /// <param name="entity">Question business entity</param>
        public SubQuestionModel(Question entity)
        {
            // Callers other than ToSubQuestionModel must set PossibleAnswers themselves; Clone
            // dereferences it and throws if it is still null.
            Entity = entity;
            // SelectedAnswer starts with no value and no validation rules, so IsCompleted is false
            // until an answer is chosen.
            SelectedAnswer = new ValidatableObject<SubQuestionAnswerModel>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clones the object
        /// </summary>
        /// <returns>A new SubQuestionModel, clone of the original one</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Clones the object
        /// </summary>
        /// <returns>A new SubQuestionModel, clone of the original one</returns>
        public virtual SubQuestionModel Clone()
        {
            // MemberwiseClone would leave the clone sharing the answer list and the
            // selected-answer wrapper with the original, so both are replaced below.
            var clone = (SubQuestionModel) MemberwiseClone();
            clone.Entity = Entity.Clone();
            clone.PossibleAnswers = PossibleAnswers.Clone().ToList();
            clone.SelectedAnswer = SelectedAnswer.Clone();
            // The selection is re-pointed into the cloned answer list so it refers to a cloned
            // instance. It is found by Pressed, so a selection whose answer is not marked pressed
            // becomes null in the clone. If several answers are pressed, only the first is kept.
            clone.SelectedAnswer.Value = clone.PossibleAnswers.FirstOrDefault(c => c.Pressed);
            return clone;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the question entity
        /// </summary>
        public Question Entity { get; private set; }

        /// <summary>
        /// Gets all the possible answers for the question
        /// </summary>
        public IEnumerable<SubQuestionAnswerModel> PossibleAnswers { get; set; }

        /// <summary>
        /// Gets the selected answert for the question
        /// </summary>
        public ValidatableObject<SubQuestionAnswerModel> SelectedAnswer { get; set; }

        /// <summary>
        /// Gets if the question is completed already
        /// </summary>
        public bool IsCompleted
        {
            // Completion only requires a chosen answer; it does not run any validation.
            get { return SelectedAnswer.Value != null; }
        }

        /// <summary>
        /// Indicates if the question has valid data
        /// </summary>
        public bool IsValid { get { return SelectedAnswer.IsValid; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates the information entered in the question.
        /// Note: Will trigger the corresponding validations of the answer.
        /// </summary>
        /// <returns>Returns true if all the information is valid</returns>
        public bool Validate()
        {
            return SelectedAnswer.Validate();
        }

        #endregion
    }


    /// <summary>
    /// Extension class for the SubQuestionModel
    /// </summary>
    public static class SubQuestionModelExtensions
    {
        /// <summary>
        /// Converts a question entity to a SubQuestionModel
        /// </summary>
        /// <param name="context">Question Entity</param>
        /// <returns>SubQuestionModel</returns>
        public static SubQuestionModel ToSubQuestionModel(this Question context)
        {
            // The answer models are built once here and kept, so the pressed state on them belongs
            // to this question model.
            return new SubQuestionModel(context)
            {
                PossibleAnswers = context.PossibleAnswers.ToSubQuestionAnswerModel()
            };
        }

        /// <summary>
        /// Converts a list of question entities to SubQuestionModels
        /// </summary>
        /// <param name="context">Question entity list</param>
        /// <returns>SubQuestionModel list</returns>
        public static IEnumerable<SubQuestionModel> ToSubQuestionModel(this IEnumerable<Question> context)
        {
            return context.Select(ToSubQuestionModel).ToList();
        }

        /// <summary>
        /// Converts a SubQuestionModel into a ReportQuestionAnswer entity to be saved in the database
        /// </summary>
        /// <param name="context">SubQuestionModel</param>
        /// <returns>ReportQuestionAnswer</returns>
        public static ReportQuestionAnswer ToEntity(this SubQuestionModel context)
        {
            return new ReportQuestionAnswer
            {
                QuestionId = context.Entity.Id,
                AnswerId = context.SelectedAnswer.Value.Entity.Id
            };
        }

        /// <summary>
        /// Converts a list of SubQuestionModel into a list of ReportQuestionAnswer entity to be saved in the database
        /// </summary>
        /// <param name="context">SubQuestionModel list</param>
        /// <returns>ReportQuestionAnswer list</returns>
        public static IEnumerable<ReportQuestionAnswer> ToEntity(this IEnumerable<SubQuestionModel> context)
        {
            return context.Select(ToEntity).ToList();
        }
    }

}
