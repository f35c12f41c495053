/*
 * Bindable checkbox question with an id, a title and a checked flag, each raising an MvvmCross
 * change notification when set, plus a nested collection of child questions of the same type.
 */
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;

namespace Gardaria.Employee.Notify.MVVM.Models.SimModels
{
    public class SimCheckBoxQuestion : MvxNotifyPropertyChanged
    {
        #region Backing Fields

        /// <summary>
        /// These backing members are private auto-properties, not plain fields; the public
        /// properties below read and write them and then raise the notification.
        /// </summary>
        private string _questionId{ get; set; }
        private string _questionTitle { get; set; }
        private bool _isChecked { get; set; }

        #endregion Backing Fields

        #region Public Properties

        public string QuestionId
        {
            get => _questionId;
            set
            {
                _questionId = value;
                RaisePropertyChanged(()=> QuestionId);
            } 
         }

        public string QuestionTitle { 
            get => _questionTitle;
            set
            {
                _questionTitle = value;
                RaisePropertyChanged(() => QuestionTitle);
            }
        }

        public bool IsChecked { 
            get => _isChecked;
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }
        /// <summary>
        /// Replacing this collection raises no notification; only adds and removes inside the
        /// ObservableCollection are reported.
        /// </summary>
        public ObservableCollection<SimCheckBoxQuestion> Questions { get; set; }
        #endregion Public Properties
    }
}
