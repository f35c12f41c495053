/*
 * Shows a paged list of the user's expense notes under a summary header of pending totals. Pages
 * are fetched through the management service using the current filter and wrapped as list items
 * that carry swipe and tap commands. Pull to refresh, a changed filter, a finished edit or create,
 * or a "RefreshExpensesRequests" message all reset paging, clear the list and reload the summary
 * and then the first page. Prepare must create the collection before loading starts, because the
 * page fetch reads it.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using System;

using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;

using Gardaria.Employee.Staff.BL.IManagement;

using Gardaria.Employee.Staff.Entities.DataModel;
using System.Collections.Generic;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;

using Gardaria.Employee.Staff.MVVM.Models.Expenses;
using System.Linq;

using Gardaria.Employee.Staff.Converter.IDtoConverter;
using MvvmCross.Navigation;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    /// <summary>
    /// Keeps the paging cursor, end-of-list flag and filter between calls, so every reload has to
    /// go through DoPullToRefresh to reset them together.
    /// </summary>
    public class ExpensesListViewModel : BaseStaffViewModel, IExpensesListViewModel
    {
        private readonly IManagementExpenses _managementExpense;
        private readonly IExpensesConverter _expensesConverter;
        private readonly IMessagingCenterService _messaging;

        #region Attributes

        /// <summary>
        /// Created in InitializeAsync and replaced by whatever the filters page returns.
        /// GetExpensesParams reads it for every request.
        /// </summary>
        protected ExpensesFilterPageModel _expensesFilter;
        

        /// <summary>
        /// A returned page shorter than this marks the end of the list.
        /// </summary>
        protected readonly int _expensesItemsPerPage = 10;
        /// <summary>
        /// Starts at -1 because GetExpensesPageFromServer requests the page after this one,
        /// so the first request sends PageIndex 0.
        /// </summary>
        private int _expensesCurrentPage = -1;
        /// <summary>
        /// Once true, GetExpensesPageFromServer sends no more requests until DoPullToRefresh resets
        /// it.
        /// </summary>
        private bool _haveAllItems;
        /// <summary>
        /// Lets DoCloseAsync unsubscribe and call the base close only once, even if closing is
        /// requested again.
        /// </summary>
        private bool _isClosed;
        private ExpensesSummaryDto _expensesSummary;

        private MvxObservableCollection<ExpensesListItem> _expenses;
        private bool _showFooterSpinner;
        private bool _isLoadingExpensesSummary;
        private bool _showPullRefreshSpinner;
        private bool _haveFilters;


        #endregion

        #region Properties

        public ExpensesSummaryDto ExpensesSummary
        {
            get => _expensesSummary;
            set => SetProperty(ref _expensesSummary, value);
        }

        public MvxObservableCollection<ExpensesListItem> Expenses
        {
            get => _expenses;
            set => SetProperty(ref _expenses, value);
        }

        /// <summary>
        /// True both when the collection is null and when it has no items.
        /// </summary>
        public bool IsExpensesEmpty => Expenses?.Any() != true;

        public bool ShowFooterSpinner
        {
            get => _showFooterSpinner;
            set => SetProperty(ref _showFooterSpinner, value);
        }

        public bool IsLoadingExpensesSummary
        {
            get => _isLoadingExpensesSummary;
            set => SetProperty(ref _isLoadingExpensesSummary, value);
        }

        public bool ShowPullRefreshSpinner
        {
            get => _showPullRefreshSpinner;
            set => SetProperty(ref _showPullRefreshSpinner, value);
        }

        public bool HaveFilters
        {
            get => _haveFilters;
            set => SetProperty(ref _haveFilters, value);
        }

        public string EmptyMessage => IsExpensesEmpty
            ? Resources.AppResources.Expenses_No_Filtered_Result
            : Resources.AppResources.Expenses_Space_Description;

        /// <summary>
        /// False until a summary has loaded.
        /// </summary>
        public bool IsManager => ExpensesSummary?.isApprover ?? false;

        public string FormattedPendingAmount => $"{ExpensesSummary?.TotalPendingAmount:N2} €" ?? string.Empty;

        /// <summary>
        /// Exactly 1 pending request selects the singular resource; 3 selects the plural resource,
        /// formatted with 3.
        /// </summary>
        public string PendingRequests => string.Format(ExpensesSummary?.TotalPendingRequest == 1
            ? Resources.AppResources.Expenses_Note
            : Resources.AppResources.Expenses_Notes, ExpensesSummary?.TotalPendingRequest) ?? string.Empty;
        #endregion

        #region Commands

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public IMvxAsyncCommand OpenMyTasksCommand => new MvxAsyncCommand(DoOpenMyTasks);
        public IMvxAsyncCommand CreateNewExpenseCommand => new MvxAsyncCommand(DoOpenNewRequest);

        public IMvxAsyncCommand CmdPullToRefresh => new MvxAsyncCommand(async () => { await DoPullToRefresh(); });
        public IMvxAsyncCommand CmdFetchNextPage => new MvxAsyncCommand(async () => { await DoLoadNextPage(); });
        public IMvxAsyncCommand CmdOpenFiltersPage => new MvxAsyncCommand(DoOpenFiltersPage);

        #endregion

        #region Constructor

        /// <summary>
        /// Services are resolved from the IoC container when the view model is constructed.
        /// </summary>
        public ExpensesListViewModel() : base()
        {
            _managementExpense = MvvmCross.Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _expensesConverter = MvvmCross.Mvx.IoCProvider.Resolve<IExpensesConverter>();
            _messaging = MvvmCross.Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }
        #endregion

        public MvxNotifyTask LoadMyExpensesTask { get; set; }
        public MvxNotifyTask LoadMyExpensesSummaryTask { get; set; }

        /// <summary>
        /// Starts the list and summary loads as notify tasks without awaiting them, so the method
        /// completes at once while the bound UI follows their progress.
        /// </summary>
        public override Task InitializeAsync()
        {
            _expensesFilter = new ExpensesFilterPageModel { IsApproverUser = false };

            LoadMyExpensesTask = MvxNotifyTask.Create(async () => { await TryLoadMyExpenses(true); });
            LoadMyExpensesSummaryTask = MvxNotifyTask.Create(TryLoadMyExpensesSummary);

            _messaging.Subscribe<string>(this, "RefreshExpensesRequests", (sender) =>
           {
               // The refresh touches bound properties and the collection, so it is moved onto the
               // main thread.
               Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => { await DoPullToRefresh(); });
           });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets up an empty collection and shows the refresh spinner until the first page arrives.
        /// </summary>
        public override void Prepare()
        {
            Expenses = new MvxObservableCollection<ExpensesListItem>();
            ShowPullRefreshSpinner = true;
        }

        protected override async Task DoCloseAsync()
        {

            if (!_isClosed)
            {
                _isClosed = true;

                _messaging.Unsubscribe<string>(this, "RefreshExpensesRequests");

                await base.DoCloseAsync();
            }
        }

        /// <summary>
        /// Passes true for first loads and refreshes so the busy indicator shows. DoLoadNextPage
        /// passes false and uses the footer spinner instead.
        /// </summary>
        private async Task TryLoadMyExpenses(bool showIsBusy)
        {
            await TryRun(async () =>
            {
                await GetExpensesPageFromServer();

                ShowPullRefreshSpinner = false;
                HaveFilters = _expensesFilter.HaveFilters;

                // These are raised by hand because IsExpensesEmpty is computed and the other two
                // are set inside the run.
                RaisePropertiesChanged(new[] { "IsExpensesEmpty", "ShowPullRefreshSpinner", "HaveFilters" });
            }, hasBusy: showIsBusy);
        }

        /// <summary>
        /// Requests the page after _expensesCurrentPage and adds it to Expenses. Once all items are
        /// loaded, it only raises the change notification.
        /// </summary>
        private async Task GetExpensesPageFromServer()
        {
            if (!_haveAllItems)
            {
                // The page index moves forward only after the call succeeds, so a failed request
                // is asked for again on the next fetch.
                var parameters = GetExpensesParams();
                parameters.PageIndex = _expensesCurrentPage + 1;
                var myExpenses = await _managementExpense.GetExpenses(parameters);
                _expensesCurrentPage++;

                // Each item's swipe and tap commands can run only while the view model is not
                // busy.
                var expensesListItems = myExpenses.Select(x =>
                {
                    return new ExpensesListItem(x)
                    {
                        SwipeItemSelectedCommand = new MvxAsyncCommand<ExpensesListItem>(DoSwipeItemSelected, (ExpensesListItem ExpensesItem) => !IsBusy),
                        ItemSelectedCommand = new MvxAsyncCommand<ExpensesListItem>(DoItemSelected, (ExpensesListItem ExpensesItem) => !IsBusy)
                    };
                });

                // An empty list is replaced by a new collection holding the page. Otherwise the
                // page is appended with AddRange.
                if (!Expenses.Any())
                {
                    Expenses = new MvxObservableCollection<ExpensesListItem>(expensesListItems);
                }
                else
                {
                   Expenses.AddRange(expensesListItems);
                }

                var pageSize = parameters.PageSize;
                var expensesTotalCount = expensesListItems.Count();

                // With a page size of 10, a reply of 7 items sets the end flag. A reply of exactly
                // 10 does not, so the next fetch asks again; an empty reply then sets the flag.
                if (pageSize > expensesTotalCount || !expensesListItems.Any())
                {
                    _haveAllItems = true;
                }
            }

            // Raised even when no request was made.
            RaisePropertiesChanged(new[] { nameof(Expenses) });
        }

        /// <summary>
        /// Sets IsLoadingExpensesSummary around the call and then raises the computed header
        /// properties that depend on the summary.
        /// </summary>
        private async Task TryLoadMyExpensesSummary()
        {
            await TryRun(async () =>
            {
                IsLoadingExpensesSummary = true;

                ExpensesSummary = await _managementExpense.GetExpensesSummary();

                IsLoadingExpensesSummary = false;

                RaisePropertiesChanged(new[] { nameof(PendingRequests), nameof(FormattedPendingAmount), nameof(IsManager) });
            });
        }

        /// <summary>
        /// Resetting the cursor to -1 makes the next request ask for page 0. Clearing the list
        /// makes GetExpensesPageFromServer replace the collection. The summary is awaited before
        /// the first page is loaded.
        /// </summary>
        private async Task DoPullToRefresh()
        {
            _expensesCurrentPage = -1;
            _haveAllItems = false;

            Expenses.Clear();

            // The pull spinner is hidden at once, because the reload below shows the busy
            // indicator instead.
            ShowPullRefreshSpinner = false;

            await TryLoadMyExpensesSummary();
            await TryLoadMyExpenses(true);
        }

        private async Task DoOpenFiltersPage()
        {
            // The filters page receives the current filter and returns the filter model, which
            // becomes the one used for later requests.
            var filtersViewModel = await _navigationService.Navigate<ExpensesFilterViewModel, ExpensesFilterPageModel, ExpensesFilterPageModel>(_expensesFilter);
            _expensesFilter = filtersViewModel;

            // The list is reloaded only when the filters page set NeedToApplyFilters. The flag is
            // then cleared, so reopening the filters without changes does not reload.
            if (_expensesFilter.NeedToApplyFilters)
            {
                await DoPullToRefresh();

                _expensesFilter.NeedToApplyFilters = false;
            }
        }

        /// <summary>
        /// Draft and cancelled notes are deleted, and pending notes are cancelled. Each case shows
        /// its own snack message before the list is refreshed.
        /// </summary>
        private async Task DoSwipeItemSelected(ExpensesListItem expensesItem)
        {
            await TryRun(async () =>
            {
                if (expensesItem == null) return;
                var chosenExpense = expensesItem.Value;
                if (chosenExpense == null) return;

                if (chosenExpense.Estado == ExpenseStatus.Draft || chosenExpense.Estado == ExpenseStatus.Cancelled)
                {
                    await _managementExpense.DeleteDraft(chosenExpense);
                    _snackBarService.ShowSnack(_translationService.Translate(chosenExpense.Estado == ExpenseStatus.Draft ? "Expenses_Delete_Draft_Request_Toast" : "Expenses_Delete_Cancelled_Request_Toast"));
                }
                else if (chosenExpense.Estado == ExpenseStatus.Pending)
                {
                    // A pending note is cancelled by setting its status to Cancelled with an empty
                    // comment; after that the same swipe deletes it.
                    await _managementExpense.ChangeStatusExpenseNote(expensesItem.Value.ExpenseId.ToString(), (int)ExpenseStatus.Cancelled, string.Empty);
                    _snackBarService.ShowSnack(_translationService.Translate("Expenses_Cancelled_Pending_Request_Toast"));
                }

                // The refresh runs after every swipe on a non-null item, including statuses that
                // take neither branch.
                await DoPullToRefresh();
            });
        }

        /// <summary>
        /// Does nothing while busy or for a null item. Only expenses with an amount open: drafts
        /// open the editor, and any other status opens the read-only detail page.
        /// </summary>
        private async Task DoItemSelected(ExpensesListItem expensesItem)
        {
            if (IsBusy || expensesItem == null)
                return;

            var chosenExpense = expensesItem.Value;

            if (chosenExpense != null && chosenExpense.Importe.HasValue)
            {
                if (chosenExpense.Estado == ExpenseStatus.Draft)
                {
                    var updatedExpense = await _navigationService.Navigate<ExpenseEditViewModel, Expense, Expense>(chosenExpense);
                    // The editor returns null when nothing was saved, so the list reloads only
                    // after a save.
                    if (updatedExpense != null)
                    {
                        await DoPullToRefresh();
                    }
                }
                else
                {
                    await _navigationService.Navigate<ExpenseDetailViewModel, Expense>(chosenExpense);
                }
            }
        }

        /// <summary>
        /// Opens the editor with a new, empty expense and reloads the list only if the editor
        /// returns a result.
        /// </summary>
        private async Task DoOpenNewRequest()
        {
            var response = await _navigationService.Navigate<ExpenseEditViewModel, Expense, Expense>(new Expense());
            if (response != null)
            {
                await DoPullToRefresh();
            }
        }

        private async Task DoOpenMyTasks()
        {
            await _navigationService.Navigate<ExpensesMyTasksViewModel>();
        }

        /// <summary>
        /// Shows the footer spinner around a fetch without the busy indicator, so the rest of the
        /// page stays usable while the next page loads.
        /// </summary>
        private async Task DoLoadNextPage()
        {
            ShowFooterSpinner = true;

            await TryLoadMyExpenses(false);

            ShowFooterSpinner = false;
        }

        /// <summary>
        /// Turns the filter into a request. Missing dates become DateTime.MinValue and
        /// DateTime.MaxValue, missing text fields become empty strings, and an empty status
        /// selection becomes an empty list. PageIndex here is the current page;
        /// GetExpensesPageFromServer overwrites it with the next one.
        /// </summary>
        private GetOwnRequest GetExpensesParams()
        {
            return new GetOwnRequest
            {
                From = _expensesFilter?.From?.Date ?? DateTime.MinValue,
                To = _expensesFilter?.To?.Date ?? DateTime.MaxValue,
                ExpenseNumber = _expensesFilter?.Number ?? string.Empty,
                User = _expensesFilter?.User ?? string.Empty,
                Ceco = _expensesFilter?.Ceco ?? string.Empty,
                Status = _expensesFilter?.Status.Count > 0 ? _expensesFilter.Status : new List<int>(),
                PageIndex = _expensesCurrentPage,
                PageSize = _expensesItemsPerPage,
                SortBy = _expensesFilter.SortBy.Value.GetApiValue(),
                SortDirection = Convert.ToInt32(_expensesFilter.SortDirection.Value.GetApiValue())
            };
        }
    }
}
