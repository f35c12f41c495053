/*
 * Bindable text for an editor dialog: the comments entered and the placeholder. Each setter uses
 * SetProperty, which stores the value and notifies only when the value changes.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.MVVM.Models
{
    public class EditorQuestionDialogParams : MvxNotifyPropertyChanged, IEditorQuestionDialogParams
    {
        private string _comments;
        private string _placeholder;

        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                SetProperty(ref _comments, value, nameof(Comments));
            }
        }
        public string Placeholder
        {
            get
            {
                return _placeholder;
            }
            set
            {
                SetProperty(ref _placeholder, value, nameof(Placeholder));
            }
        }
    }
}
