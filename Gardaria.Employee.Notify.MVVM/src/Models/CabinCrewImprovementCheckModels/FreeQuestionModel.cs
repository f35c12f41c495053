/*
 * Wraps a free-text question with a validated text answer. The constructor adds no rules to the
 * answer, so Validate and IsValid reflect only rules that callers attach, while IsCompleted just
 * checks that some text was entered.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public class FreeQuestionModel : MvxNotifyPropertyChanged
    {
        public Question Entity { get; private set; }
        private ValidatableObject<string> _answer;

        public ValidatableObject<string> Answer
        {
            get => _answer;
            set => SetProperty(ref _answer, value);
        }

        public FreeQuestionModel(Question entity)
        {
            Entity = entity;
            Answer = new ValidatableObject<string>();
        }

        public bool IsCompleted => !string.IsNullOrEmpty(Answer.Value);

        public bool IsValid => Answer.IsValid;

        public bool Validate()
        {
            return Answer.Validate();
        }
    }
}
