/*
 * Contract for the expense task list. ExpensesTasks is an observable collection of list items with
 * selection, pull-to-refresh, next-page and filter commands. It also exposes flags for empty
 * state, spinners, active and visible filters, a nullable pending count and a settable load task.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpensesMyTasksViewModel
    {
        bool IsMyExpensesTasksEmpty { get; }
        bool ShowFooterSpinner { get; }
        bool IsLoadingUserInfo { get; }
        bool ShowPullRefreshSpinner { get; }
        bool HaveFilters { get; }
        bool IsFilterVisible { get; }

        string EmptyMessage { get; }

        int? TasksPending { get; set; }

        MvxObservableCollection<ExpensesListItem> ExpensesTasks { get; }

        IMvxAsyncCommand<ExpensesListItem> CmdItemSelected { get; }
        IMvxAsyncCommand CmdPullToRefresh { get; }

        IMvxAsyncCommand CmdFetchNextPage { get; }
        IMvxAsyncCommand CmdOpenFiltersPage { get; }
        public MvxNotifyTask LoadMyExpensesTasks { get; set; }
    }
}
