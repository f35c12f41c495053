/*
 * Lists expense tasks for an approving user. Prepare creates the empty list, which must exist
 * before any load because the fetch calls ExpensesTasks.Any(). InitializeAsync sets a default
 * filter for Pending and Denied tasks and starts the first load as an MvxNotifyTask.
 * Pull-to-refresh, applied filters and a line screen returning true all reset paging and reload
 * from page 0, while the footer command fetches the next page. Each page is converted, sorted
 * newest first and added to ExpensesTasks, and TasksPending is recounted over the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    public class ExpensesMyTasksViewModel : BaseStaffViewModel, IExpensesMyTasksViewModel
    {
        private readonly IManagementExpenses _managementExpense;
        private readonly IExpensesConverter _expensesConverter;

        protected ExpensesFilterPageModel _expensesFilter;

        /// <summary>
        /// Becomes true once a page comes back shorter than PageSize or empty. It stops further
        /// requests until DoPullToRefresh clears it.
        /// </summary>
        private bool _haveAllItems = false;

        private MvxObservableCollection<ExpensesListItem> _expensesTasks;
        public MvxObservableCollection<ExpensesListItem> ExpensesTasks
        {
            get => _expensesTasks;
            set => SetProperty(ref _expensesTasks, value);
        }

        /// <summary>
        /// A computed property with no notification of its own, so TryLoadMyTasks raises it by name
        /// after each load.
        /// </summary>
        public bool IsMyExpensesTasksEmpty => ExpensesTasks == null || !ExpensesTasks.Any();

        private bool _showFooterSpinner;

        public bool ShowFooterSpinner
        {
            get => _showFooterSpinner;
            set => SetProperty(ref _showFooterSpinner, value);
        }

        private bool _isLoadingUserInfo;

        public bool IsLoadingUserInfo
        {
            get => _isLoadingUserInfo;
            set => SetProperty(ref _isLoadingUserInfo, value);
        }

        private bool _showPullRefreshSpinner;

        public bool ShowPullRefreshSpinner
        {
            get => _showPullRefreshSpinner;
            set => SetProperty(ref _showPullRefreshSpinner, value);
        }

        private bool _haveFilters;

        public bool HaveFilters
        {
            get => _haveFilters;
            set => SetProperty(ref _haveFilters, value);
        }

        public string EmptyMessage
        {
            get => (IsMyExpensesTasksEmpty) ? AppResources.Expenses_Tasks_Description : AppResources.Expenses_No_Filtered_Result;
        }

        private int? _tasksPending;

        public int? TasksPending
        {
            get => _tasksPending;
            set => SetProperty(ref _tasksPending, value);
        }

        public bool IsFilterVisible => ExpensesTasks != null && ExpensesTasks.Any();

        /// <summary>
        /// Disabled while IsBusy. DoItemSelected checks IsBusy again, because the command is
        /// rebuilt on each read and its can-execute state may be stale.
        /// </summary>
        public IMvxAsyncCommand<ExpensesListItem> CmdItemSelected => new MvxAsyncCommand<ExpensesListItem>(DoItemSelected, ExpensesItem => !IsBusy);

        public IMvxAsyncCommand CmdPullToRefresh => new MvxAsyncCommand(async () => await DoPullToRefresh());

        public IMvxAsyncCommand CmdFetchNextPage => new MvxAsyncCommand(async () => await DoLoadNextPage());

        public IMvxAsyncCommand CmdOpenFiltersPage => new MvxAsyncCommand(DoOpenFiltersPage);

        public MvxNotifyTask LoadMyExpensesTasks { get; set; }

        /// <summary>
        /// With int.MaxValue as the page size, any real response is shorter than a page. For
        /// example, 40 items &lt; int.MaxValue, so one request loads everything and sets
        /// _haveAllItems.
        /// </summary>
        protected readonly int _expensesItemsPerPage = int.MaxValue;
        /// <summary>
        /// Starts at -1 because every fetch requests the page after this one, so the first
        /// request asks for page 0; it moves forward only after the call succeeds.
        /// </summary>
        private int _expensesCurrentPage = -1;

        #region Constructor

        public ExpensesMyTasksViewModel()
        {
            _managementExpense = Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _expensesConverter = Mvx.IoCProvider.Resolve<IExpensesConverter>();
        }
        #endregion

        #region Public methods
        public override Task InitializeAsync()
        {
            _expensesFilter = new ExpensesFilterPageModel()
            {
                IsApproverUser = true,
                Status = new List<int> { (int)ExpenseStatus.Pending, (int)ExpenseStatus.Denied }
            };
            // Wrapping the first load in an MvxNotifyTask lets the view bind to its progress. It
            // shows the busy state, unlike next-page loads.
            LoadMyExpensesTasks = MvxNotifyTask.Create(async () => await TryLoadMyTasks(true));

            return Task.CompletedTask;
        }

        public override void Prepare()
        {
            ExpensesTasks = new MvxObservableCollection<ExpensesListItem>();
            // The spinner stays on from Prepare until the first load completes in TryLoadMyTasks.
            ShowPullRefreshSpinner = true;
        }
        #endregion

        #region Private methods
        private async Task TryLoadMyTasks(bool showIsBusy)
        {
            await TryRun(async () =>
            {
                await GetHolidaysPageFromServer();

                // Reached only when the fetch didn't throw, so after a failure the spinner and
                // filter flag keep their previous values.
                ShowPullRefreshSpinner = false;
                HaveFilters = _expensesFilter.HaveFilters;
                RaisePropertiesChanged(nameof(ExpensesTasks), nameof(IsMyExpensesTasksEmpty), nameof(ShowPullRefreshSpinner), nameof(HaveFilters));
            }, hasBusy: showIsBusy);
        }

        private async Task GetHolidaysPageFromServer()
        {
            if (!_haveAllItems)
            {
                ExpensesFilterRequest parameters = GetExpensesParams();
                // Requests the page after the last loaded one. The counter advances only after
                // GetMyTasks returns, so a failed call retries the same page.
                parameters.PageIndex = _expensesCurrentPage + 1;
                var filteredExpenses = await _managementExpense.GetMyTasks(parameters);
                _expensesCurrentPage++;

                // Sorting applies within this page only; later pages are appended, not merged into
                // the existing order. The query is deferred, so the Count() and Any() calls below
                // run the conversion again.
                var holidaysPage = _expensesConverter.GetExpensesFromDto(filteredExpenses.ToArray()).Select(e => new ExpensesListItem(e)).OrderByDescending(i => i.OrdenableDate);

                // An empty list is replaced by a new collection, which raises ExpensesTasks
                // through SetProperty. Otherwise the page is appended with AddRange.
                if (!ExpensesTasks.Any())
                {
                    ExpensesTasks = new MvxObservableCollection<ExpensesListItem>(holidaysPage);
                }
                else
                {
                    ExpensesTasks.AddRange(holidaysPage);
                }

                // Counts Pending and Denied items across every loaded page, not just the new one.
                TasksPending = ExpensesTasks.Where(task => (task.State == ExpenseStatus.Pending ||
                task.State == ExpenseStatus.Denied)).Count();

                // With PageSize int.MaxValue and 25 items, 25 < int.MaxValue, so paging stops; an
                // empty page also stops it.
                if (parameters.PageSize > holidaysPage.Count() || !holidaysPage.Any())
                {
                    _haveAllItems = true;
                }
            }
            // Raised even when _haveAllItems skipped the fetch, so bound values are refreshed on
            // every call.
            RaisePropertiesChanged(nameof(ExpensesTasks), nameof(TasksPending), nameof(IsFilterVisible));
        }

        private async Task DoPullToRefresh()
        {
            // Resetting to -1 makes the next request ask for page 0.
            _expensesCurrentPage = -1;
            _haveAllItems = false;

            // Clearing first lets the fetch see an empty list and replace it with a new
            // collection.
            ExpensesTasks.Clear();

            ShowPullRefreshSpinner = false;

            await TryLoadMyTasks(true);
        }

        private ExpensesFilterRequest GetExpensesParams()
        {
            return new ExpensesFilterRequest()
            {
                From = _expensesFilter?.From?.Date.ToString("yyyy-MM-dd") ?? null,
                To = _expensesFilter?.To?.Date.ToString("yyyy-MM-dd") ?? null,
                Number = _expensesFilter?.Number ?? string.Empty,
                User = _expensesFilter?.User ?? string.Empty,
                Ceco = _expensesFilter?.Ceco ?? string.Empty,
                Status = _expensesFilter?.Status.Count != 0 ? _expensesFilter.Status : new List<int>(),
                PageIndex = _expensesCurrentPage,
                PageSize = _expensesItemsPerPage,
                SortBy = _expensesFilter.SortBy.Value.GetApiValue(),
                SortDirection = Convert.ToInt32(_expensesFilter.SortDirection.Value.GetApiValue())
            };
        }

        protected virtual async Task DoItemSelected(ExpensesListItem expensesItem)
        {
            if (IsBusy) return;

            // Only items with an Amount open the line screen. A true result from that screen means
            // the task changed, so the list reloads from page 0.
            if (expensesItem.Amount != null)
            {
                var viewModelReturned = await _navigationService.Navigate<ExpensesMyTasksLineViewModel, ExpensesListItem, bool>(expensesItem);
                if (viewModelReturned)
                {
                    await DoPullToRefresh();
                }
            }
        }

        private async Task DoLoadNextPage()
        {
            // Next-page loads show the footer spinner instead of the busy state.
            ShowFooterSpinner = true;
            await TryLoadMyTasks(false);
            ShowFooterSpinner = false;
        }

        private async Task DoOpenFiltersPage()
        {
            // The filter screen returns a model that replaces the current filter whether or not it
            // asks for a reload.
            var filters = await _navigationService.Navigate<ExpensesFilterViewModel, ExpensesFilterPageModel, ExpensesFilterPageModel>(_expensesFilter);
            _expensesFilter = filters;
            // Reloads only when the filter screen flagged a change. The flag is cleared afterwards
            // so reopening the screen without edits causes no reload.
            if (_expensesFilter.NeedToApplyFilters)
            {
                await DoPullToRefresh();

                _expensesFilter.NeedToApplyFilters = false;
            }

            // Refreshed even without a reload, since the returned filter may differ from the
            // previous one.
            HaveFilters = _expensesFilter.HaveFilters;
        }

        #endregion
    }
}
