/*
 * Shows a paged list of holiday requests waiting on the current user as approver, initially
 * filtered to pending and pending-cancellation statuses. Prepare creates an empty collection,
 * InitializeAsync loads the first page, and the next-page command appends later pages.
 * Pull-to-refresh, a "RefreshMyHolidaysTasks" message and applied filters all reset the paging
 * state and reload from the first page. The current page index, total page count and filter model
 * are shared by every load path, so each reset must clear all three together with the list.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    public class HolidaysMyTasksListViewModel : BaseStaffViewModel, IHolidaysMyTasksListViewModel
    {
        private readonly IManagementHolidays _managementHolidays;
        private readonly IHolidaysConverter _holidaysConverter;
        private readonly IMessagingCenterService _messaging;

        /// <summary>
        /// Builds every request and is replaced by the object returned from the filters page.
        /// </summary>
        protected HolidaysFilterPageModel _holidaysFilter;

        protected readonly int _holidaysItemsPerPage = 10;
        /// <summary>
        /// -1 means nothing loaded yet, so the first request asks for page index 0.
        /// </summary>
        private int _holidaysCurrentPage = -1;
        /// <summary>
        /// Taken from the last response; starting at 0 lets the check -1 &lt;= 0 pass for the first
        /// load.
        /// </summary>
        private int _holidaysTotalPages;

        private MvxObservableCollection<HolidaysListItem> _myHolidaysTasks;
        public MvxObservableCollection<HolidaysListItem> HolidaysTasks
        {
            get => _myHolidaysTasks;
            set => SetProperty(ref _myHolidaysTasks, value);
        }
        
        /// <summary>
        /// True for both a null and an empty collection.
        /// </summary>
        public bool IsMyHolidaysTasksEmpty => HolidaysTasks == null || !HolidaysTasks.Any();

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

        public string EmptyMessage => IsMyHolidaysTasksEmpty ?
            AppResources.Holidays_Tasks_Emty_Description : AppResources.Holidays_No_Filtered_Result;

        /// <summary>
        /// Null until the first response arrives, then set once from its TotalCount; later pages
        /// and refreshes leave it unchanged.
        /// </summary>
        private int? _tasksPending;
        public int? TasksPending
        {
            get => _tasksPending;
            set => SetProperty(ref _tasksPending, value);
        }

        public bool IsFilterVisible =>
            HolidaysTasks is
            { } holidays &&
            holidays.Any();

        /// <summary>
        /// Selection is blocked while busy; each read of the property builds a new command.
        /// </summary>
        public IMvxAsyncCommand<HolidaysListItem> CmdItemSelected => new MvxAsyncCommand<HolidaysListItem>(
            DoItemSelected, (HolidaysListItem HolidayItem) => !IsBusy);
        public IMvxAsyncCommand CmdPullToRefresh => new MvxAsyncCommand(async () => await DoPullToRefresh());
        public IMvxAsyncCommand CmdFetchNextPage => new MvxAsyncCommand(async () => await DoLoadNextPage());

        public IMvxAsyncCommand CmdOpenFiltersPage => new MvxAsyncCommand(DoOpenFiltersPage);

        public MvxNotifyTask LoadMyHolidaysTasks { get; set; }

        public HolidaysMyTasksListViewModel()
        {
            _managementHolidays = Mvx.IoCProvider.Resolve<IManagementHolidays>();
            _holidaysConverter = Mvx.IoCProvider.Resolve<IHolidaysConverter>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        public override Task InitializeAsync()
        {
            // Default filter applied before the first load.
            _holidaysFilter = new HolidaysFilterPageModel
            {
                IsApproverUser = true,
                Status = new List<int> { (int)HolidaysStatus.Pending, (int)HolidaysStatus.PendingCancellation }
            };

            LoadMyHolidaysTasks = MvxNotifyTask.Create(async () =>
            {
                await TryLoadMyTasks(true);
            });

            // Lets other screens request a reload; dispatched to the main thread because the
            // refresh changes the bound collection.
            _messaging.Subscribe<string>(this, "RefreshMyHolidaysTasks", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () => await DoPullToRefresh());
            });

            return Task.CompletedTask;
        }

        public override void Prepare()
        {
            // Prepare runs before InitializeAsync, so the collection exists before
            // GetHolidaysPageFromServer calls Any() and DoPullToRefresh calls Clear().
            HolidaysTasks = new MvxObservableCollection<HolidaysListItem>();
            ShowPullRefreshSpinner = true;
        }

        /// <summary>
        /// The full busy indicator is used for first loads and refreshes; next-page loads pass
        /// false and rely on the footer spinner.
        /// </summary>
        private async Task TryLoadMyTasks(bool showIsBusy)
        {
            await TryRun(async () =>
            {
                await GetHolidaysPageFromServer();
                ShowPullRefreshSpinner = false;
                HaveFilters = _holidaysFilter.HaveFilters;
                RaisePropertiesChanged(new[] { "Holidays", nameof(IsMyHolidaysTasksEmpty), "ShowPullRefreshSpinner", "HaveFilters" });
            }, hasBusy: showIsBusy);
        }

        private async Task GetHolidaysPageFromServer()
        {
            // Guard on the paging state that stops further requests once the current index passes
            // the known total.
            if (_holidaysCurrentPage <= _holidaysTotalPages)
            {
                var filters = GetHolidaysParams();
                // The index is current + 1, and the counter moves only after the call returns, so
                // a failed request retries the same page next time.
                filters.PageIndex = _holidaysCurrentPage + 1;
                var listHolidays = await _managementHolidays.GetHolidayTasks(filters);
                _holidaysCurrentPage++;

                // Sorted newest-first by Created within this page only; pages appended later are
                // not merged into one order.
                var orderedListHolidays = listHolidays.CurrentPage
                .Select(x => new HolidaysListItem(_holidaysConverter.GetHolidayFromDto(x))).OrderByDescending(y => y.Holiday.Created);


                // An empty list is replaced by a new collection, so one property change is raised
                // instead of an add for each item.
                if (!HolidaysTasks.Any())
                {
                    HolidaysTasks = new MvxObservableCollection<HolidaysListItem>(orderedListHolidays);
                }
                else
                {
                    HolidaysTasks.AddRange(orderedListHolidays);
                }

                _holidaysTotalPages = listHolidays.TotalPages;

                if (TasksPending is null)
                {
                    TasksPending = listHolidays.TotalCount;
                }
            }
            
            // Raised even when the guard skipped the fetch, so bound views still refresh.
            RaisePropertiesChanged(new[] { nameof(HolidaysTasks), nameof(TasksPending), nameof(IsFilterVisible) });
        }

        private async Task DoPullToRefresh()
        {
            // Returns paging to its initial state so the following load requests index 0 into an
            // empty list.
            _holidaysCurrentPage = -1;
            _holidaysTotalPages = 0;
            HolidaysTasks.Clear();
            ShowPullRefreshSpinner = false;
            await TryLoadMyTasks(true);
        }

        /// <summary>
        /// Dates are sent as yyyy-MM-dd or null when unset, and an empty status list becomes null;
        /// PageIndex is overwritten by GetHolidaysPageFromServer.
        /// </summary>
        private HolidaysFilterRequest GetHolidaysParams() =>  new HolidaysFilterRequest
        {
            From = _holidaysFilter?.FromDate?.Date.ToString("yyyy-MM-dd"),
            To = _holidaysFilter?.ToDate?.Date.ToString("yyyy-MM-dd"),
            Manager = null,
            Number = _holidaysFilter?.Number ?? string.Empty,
            User = _holidaysFilter?.User ?? string.Empty,
            Status = _holidaysFilter?.Status.Count > 0 ? _holidaysFilter.Status : null,
            PageIndex = _holidaysCurrentPage,
            PageSize = _holidaysItemsPerPage,
            SortBy = _holidaysFilter.SortBy.Value.GetApiValue(),
            SortDirection = Convert.ToInt32(_holidaysFilter.SortDirection.Value.GetApiValue())
        };

        private async Task DoItemSelected(HolidaysListItem selectHoliday) =>
            await _navigationService.Navigate<HolidaysDetailTaskViewModel, HolidaysListItem>(selectHoliday);

        /// <summary>
        /// The footer spinner wraps the load, which runs without the full busy indicator.
        /// </summary>
        private async Task DoLoadNextPage()
        {
            ShowFooterSpinner = true;
            await TryLoadMyTasks(false);
            ShowFooterSpinner = false;
        }

        private async Task DoOpenFiltersPage()
        {
            // The filters page returns the edited filter, which replaces the current one.
            _holidaysFilter = await _navigationService
                .Navigate<HolidaysFilterViewModel, HolidaysFilterPageModel, HolidaysFilterPageModel>(_holidaysFilter);

            // Reloads only when the page marks the filters as changed, then clears the flag so a
            // later visit without changes does not reload.
            if (_holidaysFilter.NeedToApplyFilters)
            {
                await DoPullToRefresh();
                _holidaysFilter.NeedToApplyFilters = false;
            }
            HaveFilters = _holidaysFilter.HaveFilters;
        }
    }
}
