using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.MVVM.Models.Base
{
    /// <summary>
    /// Shared state of the values a dialog is bound to; IsBusy is raised while the dialog's action
    /// runs, so the dialog can disable its buttons.
    /// </summary>
    public class BaseDialogParams : MvxNotifyPropertyChanged, IBaseDialogParams
    {
        private bool _isBusy;

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }
    }
}
