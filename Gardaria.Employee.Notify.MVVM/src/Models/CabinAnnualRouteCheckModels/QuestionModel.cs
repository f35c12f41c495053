/*
 * Represents one graded question with its answer buttons and optional sub-questions. Once every
 * sub-question is answered, their weighted yes answers give a score that picks an answer. That
 * answer becomes the selection unless the calculated answer is set to be avoided. Validation
 * requires a non-null selection and checks sub-questions only after that passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using WelsaLin.CrossCutting;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public class QuestionModel : MvxNotifyPropertyChanged, ICloneable
    {
        object ICloneable.Clone() => Clone();

        /// <summary>
        /// Lists and selection are copied, then the copied selection is pointed at the cloned
        /// answer marked Pressed, so it refers into the clone's own list. CalculatedAnswer still
        /// refers to the source's instance, which is why IsCalculatedAnswerSelected compares by
        /// entity Id.
        /// </summary>
        public virtual QuestionModel Clone()
        {
            var retVal = (QuestionModel)MemberwiseClone();
            retVal.Entity = Entity.Clone();
            retVal.PossibleAnswers = PossibleAnswers.Clone().ToList();
            retVal.SubQuestions = SubQuestions.Clone().ToList();
            retVal.SelectedAnswer = SelectedAnswer.Clone();
            retVal.SelectedAnswer.Value = retVal.PossibleAnswers.FirstOrDefault(c => c.Pressed);
            retVal.CalculatedAnswer = CalculatedAnswer;
            return retVal;
        }

        public Question Entity { get; private set; }

        IEnumerable<QuestionAnswerModel> _possibleAnswers;
        public IEnumerable<QuestionAnswerModel> PossibleAnswers
        {
            get => _possibleAnswers;
            set => SetProperty(ref _possibleAnswers, value);
        }

        IEnumerable<SubQuestionModel> _subQuestions;
        public IEnumerable<SubQuestionModel> SubQuestions
        {
            get => _subQuestions;
            set => SetProperty(ref _subQuestions, value);
        }

        ValidatableObject<QuestionAnswerModel> _selectedAnswer;
        public ValidatableObject<QuestionAnswerModel> SelectedAnswer
        {
            get => _selectedAnswer;
            set => SetProperty(ref _selectedAnswer, value);
        }

        public QuestionAnswerModel CalculatedAnswer { get; set; }
        public bool IsCalculatedAnswerAvoided { get; set; }
        public bool IsCalculatedAnswerSelected => CalculatedAnswer?.Entity.Id == SelectedAnswer.Value?.Entity.Id;

        bool _isEnabledSelectAnswer;
        public bool IsEnabledSelectAnswer
        {
            get => _isEnabledSelectAnswer;
            set => SetProperty(ref _isEnabledSelectAnswer, value);
        }

        /// <summary>
        /// PossibleAnswers and SubQuestions are not set here and must be assigned before Validate,
        /// IsValid or the sub-question command runs.
        /// </summary>
        public QuestionModel(Question entity)
        {
            Entity = entity;

            SelectedAnswer = new ValidatableObject<QuestionAnswerModel>();
            SelectedAnswer.Validations.Add(new ObjectIsNotNullRule<QuestionAnswerModel>
            {
                ValidationMessage = AppResources.Report_Error_EmptySelect
            });
        }
        /// <summary>
        /// Each read of this property builds a new command.
        /// </summary>
        public IMvxCommand OnSubQuestionAnsweredCommand => new MvxCommand(OnSubQuestionAnswered);

        private void OnSubQuestionAnswered()
        {
            if (SubQuestions.Any(sq => sq.SelectedAnswer.Value == null))
            {
                return;
            }

            IsEnabledSelectAnswer = true;

            // Sums the weighting of sub-questions answered with code YES and divides by the
            // question's divisor as a floating value. Weightings 2, 3 and 5 with YES on 2 and 5
            // and a divisor of 10 give 0.7.
            var result = (float?)SubQuestions.Where(sq => sq.SelectedAnswer.Value.Entity.Code == "YES")
                .Sum(sq => sq.Entity.Weighting) / Entity.Divisor.Value;

            // Picks the answer with the highest minimum grade not above the score. With minimums
            // 0, 0.5 and 0.8 and a score of 0.7, the 0.5 answer wins; if every minimum is higher,
            // the result is null.
            CalculatedAnswer = PossibleAnswers.OrderBy(a => a.Entity.MinimumGrade).LastOrDefault(a => a.Entity.MinimumGrade <= result);

            if (IsCalculatedAnswerAvoided)
            {
                return;
            }

            SelectedAnswer.Value = CalculatedAnswer;
        }

        public bool Validate()
        {
            // Returning early keeps sub-question messages hidden until an answer is selected.
            // After that, &= still validates every sub-question.
            var isValid = SelectedAnswer.Validate();
            if (!isValid)
            {
                return isValid;
            }
            foreach(var subQuestion in SubQuestions)
            {
                isValid &= subQuestion.Validate();
            }
            return isValid;
        }

        public bool IsValid
        {
            get
            {
                return SelectedAnswer.IsValid && (!SubQuestions.Any() || SubQuestions.All(sq => sq.IsValid));
            }
        }

        public bool IsCompleted => SelectedAnswer.Value != null;

        public bool IsFreeAnswer => PossibleAnswers.IsNullOrEmpty();
    }
}
