/*
 * Pairs a free-text question with its validatable answer field.
 */
using MvvmCross.ViewModels;

using Gardaria.Employee.Services.Validation;

using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public class FreeQuestionModel : MvxNotifyPropertyChanged
    {
        public Question Entity { get; private set; }

        ValidatableObject<string> _answer;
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
        /// <summary>
        /// Completion only checks that some text exists. No rules are added in this class, so
        /// Validate and IsValid depend on rules attached elsewhere.
        /// </summary>
        public bool IsCompleted => !string.IsNullOrEmpty(Answer.Value);

        public bool IsValid => Answer.IsValid;

        public bool Validate() => Answer.Validate();
    }
}
