/*
 * Bindable state of one button in a question dialog. Each public property stores its value in a
 * private backing property and raises change notification on every set, even when the value is
 * unchanged.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.MVVM.Models
{
    public class ButtonQuestionDialogFrame : MvxNotifyPropertyChanged, IButtonQuestionDialogFrame
    {
        /// <summary>
        /// The backing stores are private auto-properties; writing them directly skips the
        /// notification that the public wrappers raise.
        /// </summary>
        private string _automationId { get; set; }
        private int _id { get; set; }
        private bool _isSelected { get; set; }
        private int _buttonWidth { get; set; }
        private string _text { get; set; }
        private MvxAsyncCommand _action { get; set; }

        public string AutomationId { get { return _automationId; } set { _automationId = value; RaisePropertyChanged(nameof(AutomationId)); } }
        public int Id { get { return _id; } set { _id = value; RaisePropertyChanged(nameof(Id)); } }
        public int ButtonWidth { get { return _buttonWidth; } set { _buttonWidth = value; RaisePropertyChanged(nameof(ButtonWidth)); } }
        public string Text { get { return _text; } set { _text = value; RaisePropertyChanged(nameof(Text)); } }
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); } }
        /// <summary>
        /// Command run when this button is chosen; ButtonsQuestionDialogParams fills it by
        /// position.
        /// </summary>
        public MvxAsyncCommand Action { get { return _action; } set { _action = value; RaisePropertyChanged(nameof(Action)); } }
    }
}
