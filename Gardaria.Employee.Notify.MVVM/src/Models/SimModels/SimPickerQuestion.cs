/*
 * Holds a picker question with its id, title, options and selected answers. Replacing
 * SelectedAnswers raises a change, but adding to or removing from the existing list does not. The
 * empty constructor leaves Answers and SelectedAnswers null until they are assigned.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.SimActivity;

namespace Gardaria.Employee.Notify.MVVM.Models.SimModels
{
    public class SimPickerQuestion : MvxNotifyPropertyChanged
    {
        string _questionId;
        string _questionTitle;
        List<object> _selectedAnswers;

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
        public List<object> SelectedAnswers
        {
            get => _selectedAnswers;
            set { _selectedAnswers = value; RaisePropertyChanged(() => SelectedAnswers); }
        }
        /// <summary>
        /// Plain auto-property: assigning it raises no change.
        /// </summary>
        public ObservableCollection<SimPickerAnswer> Answers { get; set; }
        public SimPickerQuestion()
        {

        }
    }
}
