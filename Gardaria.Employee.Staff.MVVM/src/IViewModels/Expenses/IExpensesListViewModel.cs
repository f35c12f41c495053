/*
 * Contract for the user's expense list: an MvvmCross observable collection of list items, with
 * pull-to-refresh, next-page, filter, task and create commands. It also carries flags for empty
 * state, active filters and three spinners, plus a summary DTO and a formatted pending amount.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpensesListViewModel
    {
        bool IsExpensesEmpty { get;  }
        bool HaveFilters { get; }
        bool ShowPullRefreshSpinner { get; }
        bool IsLoadingExpensesSummary { get; }
        bool ShowFooterSpinner { get; }

        string EmptyMessage { get; }
        string FormattedPendingAmount { get; }

        string PendingRequests { get; }

        ExpensesSummaryDto ExpensesSummary { get; set; }

        MvxObservableCollection<ExpensesListItem> Expenses { get; set; }

        IMvxAsyncCommand OpenMyTasksCommand { get; }
        IMvxAsyncCommand CreateNewExpenseCommand { get; }

        // CommandCollection commands
        IMvxAsyncCommand CmdPullToRefresh { get; }
        IMvxAsyncCommand CmdFetchNextPage { get; }
        IMvxAsyncCommand CmdOpenFiltersPage { get; }

        // Task initializations
        public MvxNotifyTask LoadMyExpensesTask { get; }
        public MvxNotifyTask LoadMyExpensesSummaryTask { get; }
    }
}
