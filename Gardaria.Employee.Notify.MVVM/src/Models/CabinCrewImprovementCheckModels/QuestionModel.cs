/*
 * Backs a multiple-choice question whose answer must be chosen and can be derived from scored
 * sub-questions. When the sub-question command runs and every sub-question is answered, the scores
 * of those answered YES are summed. The possible answer with the highest minimum score not above
 * that sum is then pressed and selected, unless IsCalculatedAnswerAvoided is set. Validation
 * checks the selection first and only then the sub-questions. Clone copies the answers so that the
 * clone's selection points into its own list.
 */
using System;
using MvvmCross.Commands;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.MVVM.Validation.Rules;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Helpers;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using Newtonsoft.Json;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public class QuestionModel : MvxNotifyPropertyChanged, ICloneable
    {
        public Question Entity { get; private set; }
        private IEnumerable<QuestionAnswerModel> _possibleAnswers;

        public IEnumerable<QuestionAnswerModel> PossibleAnswers
        {
            get => _possibleAnswers;
            set => SetProperty(ref _possibleAnswers, value);
        }

        private IEnumerable<SubQuestionModel> _subQuestions;

        public IEnumerable<SubQuestionModel> SubQuestions
        {
            get => _subQuestions;
            set => SetProperty(ref _subQuestions, value);
        }

        private ValidatableObject<QuestionAnswerModel> _selectedAnswer;

        public ValidatableObject<QuestionAnswerModel> SelectedAnswer
        {
            get => _selectedAnswer;
            set => SetProperty(ref _selectedAnswer, value);
        }

        public QuestionAnswerModel CalculatedAnswer { get; set; }

        public bool IsCalculatedAnswerAvoided { get; set; }

        /// <summary>
        /// Compares by entity Id rather than by instance, because a clone's selection and
        /// calculated answer can be different instances. If neither answer is set, both sides are
        /// null and the property reads true.
        /// </summary>
        public bool IsCalculatedAnswerSelected => CalculatedAnswer?.Entity.Id == SelectedAnswer.Value?.Entity.Id;

        object ICloneable.Clone() => Clone();

        public virtual QuestionModel Clone()
        {
            // MemberwiseClone copies references, so the entity, answers, sub-questions and
            // selection are replaced with copies. The selection is then found again as the pressed
            // answer in the copied list, while CalculatedAnswer keeps the original instance.
            var clone = (QuestionModel) MemberwiseClone();
            clone.Entity = Entity.Clone();
            clone.PossibleAnswers = PossibleAnswers.Clone().ToList();
            clone.SubQuestions = SubQuestions.Clone().ToList();
            clone.SelectedAnswer = SelectedAnswer.Clone();
            clone.SelectedAnswer.Value = clone.PossibleAnswers.FirstOrDefault(c => c.Pressed);
            clone.CalculatedAnswer = CalculatedAnswer;
            return clone;
        }

        public QuestionModel(Question entity, string validationText)
        {
            Entity = entity;
            SelectedAnswer = new ValidatableObject<QuestionAnswerModel>();
            SelectedAnswer.Validations.Add(new ObjectIsNotNullRule<QuestionAnswerModel>
            {
                ValidationMessage = validationText
            });
        }

        [JsonIgnore]
        public IMvxCommand OnSubQuestionAnsweredCommand => new MvxCommand(OnSubQuestionAnswered);

        void OnSubQuestionAnswered()
        {
            // Waits until every sub-question has an answer, so no partial score is ever used.
            if (SubQuestions.Any(sq => sq.SelectedAnswer.Value == default))
            {
                return;
            }

            var totalScore = SubQuestions
                .Where(sq => sq.SelectedAnswer.Value.Entity.Code == "YES")
                .Sum(sq => sq.Entity.Score);

            // Example: minimum scores 0, 5 and 10 with a total of 7 select the answer with minimum
            // 5. Among equal minimums the later one in the list wins, because OrderBy keeps their
            // original order.
            CalculatedAnswer = PossibleAnswers.OrderBy(a => a.Entity.MinimumScore)
                .LastOrDefault(a => a.Entity.MinimumScore <= totalScore);

            // If no minimum is at or below the total, CalculatedAnswer is null and the selection
            // is left as it is.
            if (IsCalculatedAnswerAvoided || CalculatedAnswer == null)
            {
                return;
            }

            CalculatedAnswer.Pressed = true;
            SelectedAnswer.Value = CalculatedAnswer;
        }

        public bool Validate()
        {
            // If no answer is selected, the sub-questions are not validated and their messages
            // stay hidden. Otherwise each one is validated, and &= still runs every one of them.
            var isQuestionValid = SelectedAnswer.Validate();
            if (!isQuestionValid)
            {
                return isQuestionValid;
            }

            foreach (var subquestion in SubQuestions)
            {
                isQuestionValid &= subquestion.Validate();
            }

            return isQuestionValid;
        }

        public bool IsValid
        {
            get
            {
                if (!SelectedAnswer.IsValid)
                {
                    return false;
                }

                if (!SubQuestions.Any())
                {
                    return true;
                }

                return SubQuestions.All(sq => sq.IsValid);
            }
        }

        public bool IsCompleted => SelectedAnswer.Value != default;

        public bool IsFreeAnswer => PossibleAnswers.IsNullOrEmpty();

        public int PossibleAnswersCount => PossibleAnswers.Count();
    }
}
