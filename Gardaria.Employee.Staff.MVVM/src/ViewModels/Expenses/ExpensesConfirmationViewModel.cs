/*
 * Confirmation view model that takes the calling staff view model as its navigation parameter,
 * sets its title and approval flag from that parameter's concrete type, and then closes itself.
 * MvvmCross calls Prepare before InitializeAsync, so both values are set before the timed close
 * starts.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    public class ExpensesConfirmationViewModel : BaseStaffViewModel, IExpensesConfirmationViewModel, IMvxViewModel<BaseStaffViewModel>
    {
        #region Attributes

        private BaseStaffViewModel _inputParameter;

        #endregion

        #region Public Properties

        private bool _isApprovingExpense;
        public bool IsApprovingExpense
        {
            get => _isApprovingExpense;
            set => SetProperty(ref _isApprovingExpense, value);
        }

        private string _menuTitle;
        public string MenuTitle
        {
            get => _menuTitle;
            set => SetProperty(ref _menuTitle, value);
        }

        public MvxNotifyTask RunAutomaticallyCloseTask { get; set; }
        public MvxNotifyTask RunUsabillaFeedback { get; set; }

        public void Prepare(BaseStaffViewModel baseStaffViewModel)
        {
            _inputParameter = baseStaffViewModel;
            CheckIfIsApprovingExpense();
        }

        public override async System.Threading.Tasks.Task InitializeAsync()
        {
            await base.InitializeAsync();
            // The close runs inside a notify task instead of being awaited, so initialization
            // finishes without waiting out the delay.
            RunAutomaticallyCloseTask = MvxNotifyTask.Create(TryRunAutomaticallyClose);
        }
        #endregion

        private async System.Threading.Tasks.Task TryRunAutomaticallyClose()
        {
            // Waits two seconds (2 × 1000 ms) before the screen closes.
            await System.Threading.Tasks.Task.Delay(2 * 1000);
            await _navigationService.Close(this);
        }

        private void CheckIfIsApprovingExpense()
        {
            // A my-tasks line sets the approval flag, an edit screen sets only the title, and any
            // other type leaves the flag false and the title null.
            if (_inputParameter is ExpensesMyTasksLineViewModel expensesMyTasksVM)
            {
                IsApprovingExpense = true;
                // Assigning the backing field directly raises no change notification for
                // MenuTitle.
                _menuTitle = expensesMyTasksVM.ExpenseLineTitle;
            }
            else if (_inputParameter is ExpenseEditViewModel expense)
            {
                _menuTitle = expense.ExpenseLineTitle;
            }
        }
    }
}
