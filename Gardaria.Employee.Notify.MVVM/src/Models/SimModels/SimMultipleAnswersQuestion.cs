/*
 * Holds a multiple-answer question with its id, title, state flags, an optional minimum count and
 * the answer selected last. Each scalar setter raises a change on every assignment. Answers and
 * Questions are plain auto-properties: they start null, and replacing them raises no change, so
 * bindings see them only if they are set before binding.
 */
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.SimModels
{
    public class SimMultipleAnswersQuestion : MvxNotifyPropertyChanged
    {
        string _questionId { get; set; }
        string _questionTitle { get; set; }
        bool _isChecked { get; set; }
        bool _isEnabled { get; set; }
        bool _isMinRequiredMarked { get; set; }
        /// <summary>
        /// Null means no minimum is stored; the count is only held here and is not checked against
        /// Answers.
        /// </summary>
        int? _minRequired { get; set; }
        /// <summary>
        /// Holds a reference to an answer object, so it reflects later changes made to that same
        /// answer.
        /// </summary>
        SimMultipleAnswer _previousSelected { get; set; }
        bool _isFirstOfMinRequiredGroup { get; set; }

        public string QuestionId
        {
            get => _questionId;
            set { _questionId = value; RaisePropertyChanged(() => QuestionId); }
        }
        public string QuestionTitle
        {
            get => _questionTitle;
            set { _questionTitle = value; RaisePropertyChanged(() => QuestionTitle); }
        }
        public bool IsChecked
        {
            get => _isChecked;
            set { _isChecked = value; RaisePropertyChanged(() => IsChecked); }
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set { _isEnabled = value; RaisePropertyChanged(() => IsEnabled); }
        }

        public bool IsFirstOfMinRequiredGroup
        {
            get => _isFirstOfMinRequiredGroup;
            set { _isFirstOfMinRequiredGroup = value; RaisePropertyChanged(() => IsFirstOfMinRequiredGroup); }
        }
        public bool IsMinRequiredMarked
        {
            get => _isMinRequiredMarked;
            set { _isMinRequiredMarked = value; RaisePropertyChanged(() => IsMinRequiredMarked); }
        }
        public int? MinRequired
        {
            get => _minRequired;
            set { _minRequired = value; RaisePropertyChanged(() => MinRequired); }
        }
        public SimMultipleAnswer PreviousSelected
        {
            get => _previousSelected;
            set { _previousSelected = value; RaisePropertyChanged(() => PreviousSelected); }
        }
        /// <summary>
        /// A nested list of questions of this same type, each wrapped in ValidatableObject.
        /// </summary>
        public ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> Questions { get; set; }

        public ObservableCollection<SimMultipleAnswer> Answers { get; set; }
        /// <summary>
        /// IsEnabled starts true, while the other flags keep their default of false.
        /// </summary>
        public SimMultipleAnswersQuestion()
        {
            IsEnabled = true;
        }
    }
}
