/*
 * Shows the signed-in employee's holiday requests as a paged list, together with their holiday
 * profile and a summary of available and pending days. InitializeAsync starts three loads:
 * profile, first list page and summary. It also subscribes to a "RefreshHolidays" message that
 * reloads the summary and the list. Paging is held in a page counter and a total-page count.
 * DoPullToRefresh resets both, and the filter page can trigger the same reset. Commands open the
 * filters, the item detail, the manager task list and a new request. Command availability depends
 * on the loaded profile.
 */
using FluentDateTime;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    public class HolidaysListViewModel : BaseStaffViewModel, IHolidaysListViewModel
    {
        #region Managers
        private readonly IManagementHolidays _managementHolidays;
        private readonly IHolidaysConverter _holidaysConverter;
        private readonly IMessagingCenterService _messaging;
        #endregion

        #region privateAttributes
        /// <summary>
        /// Filter state passed to the filter page and replaced by what it returns. It is null until
        /// InitializeAsync creates it, and GetHolidaysParams reads its sort fields without a null
        /// check.
        /// </summary>
        protected HolidaysFilterPageModel _holidaysFilter;

        /// <summary>
        /// Page size sent with every list request, fixed at 10 by the constructor.
        /// </summary>
        protected readonly int _holidaysItemsPerPage;
        /// <summary>
        /// Index of the last page received, -1 before any; see GetHolidaysPageFromServer for how it
        /// advances.
        /// </summary>
        private int _holidaysCurrentPage;
        private int _holidaysTotalPages;

        /// <summary>
        /// Previous calendar year as text, computed once at construction and shown in the last-year
        /// availability label.
        /// </summary>
        private readonly string _lastYear;
        private HolidaysUserInfo _holidaysUserInfo;
        private HolidaysSummaryDto _holidaysSummary;
        private MvxObservableCollection<HolidaysListItem> _holidays;
        private bool _showFooterSpinner;
        /// <summary>
        /// Shared by the profile and summary loads. Whichever finishes first clears it, even if the
        /// other is still running.
        /// </summary>
        private bool _isLoadingUserInfo;
        private bool _showPullRefreshSpinner;
        private bool _haveFilters;
        #endregion

        #region publicAttributes
        public HolidaysUserInfo HolidaysUserInfo
        {
            get => _holidaysUserInfo;
            set => SetProperty(ref _holidaysUserInfo, value);
        }

        public HolidaysSummaryDto HolidaysSummary
        {
            get => _holidaysSummary;
            set => SetProperty(ref _holidaysSummary, value);
        }

        public MvxObservableCollection<HolidaysListItem> Holidays
        {
            get => _holidays;
            set => SetProperty(ref _holidays, value);
        }

        /// <summary>
        /// True both when the collection is null and when it has no items.
        /// </summary>
        public bool IsHolidaysEmpty => !(_holidays?.Any() ?? false);

        public bool ShowFooterSpinner
        {
            get => _showFooterSpinner;
            set => SetProperty(ref _showFooterSpinner, value);
        }

        public bool IsLoadingUserInfo
        {
            get => _isLoadingUserInfo;
            set => SetProperty(ref _isLoadingUserInfo, value);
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

        public bool IsManager => _holidaysUserInfo?.IsManager ?? false;
        #endregion

        #region properties
        public byte[] UserPhoto => HolidaysUserInfo?.Photo;

        public bool UserPhotoVisible => HolidaysUserInfo?.Photo?.Length > 0;

        public string EmptyMessage => IsHolidaysEmpty ? AppResources.Holidays_Emty_Description : AppResources.Holidays_No_Filtered_Result;

        public string FormattedPendingAmount => $"{HolidaysSummary?.HolidaysPending} {AppResources.Days}";

        public string Username => HolidaysUserInfo?.UserName ?? string.Empty;

        public string FormattedAvailabilityAmount => $"{AppResources.Holidays_Available_Label} {HolidaysSummary?.HolidaysCurrentYearAvailableDays} {AppResources.of} {HolidaysSummary?.TotalDays} {AppResources.Days}";

        /// <summary>
        /// Picks the singular word only when the count is 1 or less. While the summary is null the
        /// lifted comparison is false, so the singular word is used then too.
        /// </summary>
        public string FormattedAvailabilityLastYearAmount => $"(+ {HolidaysSummary?.HolidaysLastYearAvailableDays} {(HolidaysSummary?.HolidaysLastYearAvailableDays > 1 ? AppResources.Days : AppResources.Day)} {AppResources.of} {_lastYear})";

        /// <summary>
        /// False while the profile is null, which also keeps the new-request command disabled until
        /// the profile has loaded.
        /// </summary>
        public bool CanRequestHolidays => HolidaysUserInfo?.CurrentYearHolidays > 0;

        /// <summary>
        /// While the summary is null, null != 0 evaluates to true, so the label is visible before
        /// the summary arrives.
        /// </summary>
        public bool HolidaysLastYearAvailableDaysIsVisible => HolidaysSummary?.HolidaysLastYearAvailableDays != 0;
        #endregion

        #region Commands
        /// <summary>
        /// Each read builds a new command, so the can-execute check is re-evaluated only when a
        /// binding reads the property again. That is why the profile load raises change
        /// notifications for these command names.
        /// </summary>
        public IMvxAsyncCommand CmdOpenMyHolidaysTasksCommand => new MvxAsyncCommand(DoOpenMyHolidaysTasks, () => !IsBusy && IsManager);

        public IMvxAsyncCommand CmdCreateNewHolidaysCommand => new MvxAsyncCommand(DoOpenNewHolidayRequest, () => !IsBusy && CanRequestHolidays);

        public IMvxAsyncCommand<HolidaysListItem> CmdItemSelected => new MvxAsyncCommand<HolidaysListItem>(DoItemSelected, (HolidayItem) => !IsBusy);

        /// <summary>
        /// Neither refresh nor next-page has a can-execute check, so they run whatever IsBusy is.
        /// </summary>
        public IMvxAsyncCommand CmdPullToRefresh => new MvxAsyncCommand(async () => await DoPullToRefresh());

        public IMvxAsyncCommand CmdFetchNextPage => new MvxAsyncCommand(async () => await DoLoadNextPage());

        public IMvxAsyncCommand CmdOpenFiltersPage => new MvxAsyncCommand(DoOpenFiltersPage);
        #endregion

        #region constructor
        public HolidaysListViewModel()
        {
            // Together with _holidaysTotalPages starting at 0, the -1 start makes the first
            // request ask for page 0.
            _holidaysItemsPerPage = 10;
            _holidaysCurrentPage = -1;
            _lastYear = DateTime.Today.AddYears(-1).Year.ToString();
            // Services come from the MvvmCross IoC container, so they must be registered before
            // this view model is constructed.
            _managementHolidays = Mvx.IoCProvider.Resolve<IManagementHolidays>();
            _holidaysConverter = Mvx.IoCProvider.Resolve<IHolidaysConverter>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        #endregion

        #region lifeCycle
        /// <summary>
        /// MvvmCross calls Prepare before this, so Holidays already exists when the list load runs
        /// and calls Any() on it. MvxNotifyTask.Create starts each load at once, so the three loads
        /// run concurrently rather than in sequence.
        /// </summary>
        public override Task InitializeAsync()
        {
            _holidaysFilter = new()
            {
                IsApproverUser = false
            };

            LoadMyHolidayUserInfoTask = MvxNotifyTask.Create(TryLoadMyHolidaysUserInfo);
            LoadMyHolidaysTask = MvxNotifyTask.Create(async () => await TryLoadMyHolidays(true));
            LoadMyHolidayUserSummaryTask = MvxNotifyTask.Create(TryHolidaysUserSummary);

            // The handler is posted to the main thread because the refresh clears and replaces a
            // bound collection.
            _messaging.Subscribe<string>(this, "RefreshHolidays", sender =>
            {
                Device.BeginInvokeOnMainThread(async () => await DoPullToRefresh());
            });

            return Task.CompletedTask;
        }

        public override void Prepare()
        {
            Holidays = new();
            ShowPullRefreshSpinner = true;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Pull-to-refresh passes true to show the page-wide busy state. Next-page loads pass false
        /// and rely on the footer spinner instead.
        /// </summary>
        private async Task TryLoadMyHolidays(bool showIsBusy)
        {
            await TryRun(async () =>
            {
                await GetHolidaysPageFromServer();
                ShowPullRefreshSpinner = false;
                HaveFilters = _holidaysFilter.HaveFilters;
                RaisePropertiesChanged(nameof(Holidays), nameof(IsHolidaysEmpty), nameof(ShowPullRefreshSpinner), nameof(HaveFilters));
            }, hasBusy: showIsBusy);
        }

        private async Task GetHolidaysPageFromServer()
        {
            // Pages are zero-based: the counter starts at -1 and is raised after each request that
            // succeeds, so the first call asks for page 0 and a failed page is asked for again.
            // The check is inclusive, so once the counter equals the last known total, one more
            // request still goes out; it returns only what the server sends for that index.
            if (_holidaysCurrentPage <= _holidaysTotalPages)
            {
                var holidaysParams = GetHolidaysParams();
                // Overrides the PageIndex set by GetHolidaysParams, asking for the page after the
                // last one received.
                holidaysParams.PageIndex = _holidaysCurrentPage + 1;
                var response = await _managementHolidays.GetAllHolidaysByUser(holidaysParams);
                // Raised only after the await returns, so a request that throws leaves the counter
                // unchanged.
                _holidaysCurrentPage++;
                var holidaysPage = response.CurrentPage.Select(x => new HolidaysListItem(_holidaysConverter.GetHolidayFromDto(x)));

                // When the list is empty, such as right after a refresh, the whole collection is
                // replaced with one new instance. Otherwise the new page is appended with a single
                // AddRange.
                if (!Holidays.Any())
                {
                    Holidays = new MvxObservableCollection<HolidaysListItem>(holidaysPage);
                }
                else
                {
                    Holidays.AddRange(holidaysPage);
                }

                // The total is refreshed from every response. For example, if 3 is reported with
                // the counter at 0, later calls keep requesting until the counter passes 3.
                _holidaysTotalPages = response.TotalPages;
            }

            RaisePropertiesChanged(nameof(Holidays));
        }

        private async Task TryLoadMyHolidaysUserInfo()
        {
            await TryRun(async () =>
            {
                IsLoadingUserInfo = true;
                // Takes the user id from the base class's User.StaffData, so the user must be set
                // before this runs.
                HolidaysUserInfo = await _managementHolidays.GetUserInfo(User.StaffData.UserId);
                IsLoadingUserInfo = false;
                // Raising the command names makes bindings fetch fresh command instances, whose
                // checks now see IsManager and CanRequestHolidays from the loaded profile.
                RaisePropertiesChanged(nameof(HolidaysUserInfo), nameof(IsManager), nameof(Username), nameof(CanRequestHolidays), nameof(CmdOpenMyHolidaysTasksCommand), nameof(CmdCreateNewHolidaysCommand));
            }, false, true);
        }

        private async Task TryHolidaysUserSummary()
        {
            await TryRun(async () =>
            {
                IsLoadingUserInfo = true;
                HolidaysSummary = await _managementHolidays.GetUserHolidaysSummary();
                IsLoadingUserInfo = false;
                // Only the formatted texts are announced. The setter above has already raised
                // HolidaysSummary itself.
                RaisePropertiesChanged(nameof(FormattedAvailabilityAmount), nameof(FormattedAvailabilityLastYearAmount), nameof(HolidaysLastYearAvailableDaysIsVisible), nameof(FormattedPendingAmount));
            }, false, true);
        }

        /// <summary>
        /// Does not reload the user profile. Only the summary and the list are fetched again, in
        /// that order.
        /// </summary>
        private async Task DoPullToRefresh()
        {
            // Resetting to -1 and 0 lets the inclusive page check pass, so the next request is
            // page 0 again.
            _holidaysCurrentPage = -1;
            _holidaysTotalPages = 0;
            // Emptying the list makes GetHolidaysPageFromServer replace the collection instead of
            // appending to stale items.
            Holidays.Clear();
            ShowPullRefreshSpinner = false;

            await TryHolidaysUserSummary();
            await TryLoadMyHolidays(true);
        }

        private async Task DoOpenFiltersPage()
        {
            // The filter page receives the current filter and returns the filter to keep, which
            // replaces the stored one.
            _holidaysFilter = await _navigationService.Navigate<HolidaysFilterViewModel, HolidaysFilterPageModel, HolidaysFilterPageModel>(_holidaysFilter);

            if (_holidaysFilter.NeedToApplyFilters)
            {
                await DoPullToRefresh();
                // Cleared after the refresh so that returning from the filter page again without
                // changes does not reload the list.
                _holidaysFilter.NeedToApplyFilters = false;
            }

            HaveFilters = _holidaysFilter.HaveFilters;
        }

        private async Task DoItemSelected(HolidaysListItem selectHoliday)
        {
            await _navigationService.Navigate<HolidaysDetailViewModel, HolidaysListItem>(selectHoliday);
        }

        private async Task DoOpenMyHolidaysTasks()
        {
            await _navigationService.Navigate<HolidaysMyTasksListViewModel>();
        }

        /// <summary>
        /// Reads HolidaysUserInfo without null checks. The command's CanRequestHolidays check is
        /// false while the profile is null, so the command is disabled until it loads.
        /// </summary>
        private async Task DoOpenNewHolidayRequest()
        {
            // Builds a draft dated today at midnight, with the current user as both requester and
            // employee. The profile and summary are sent along with it to the calendar page.
            HolidaysRequestContainer request = new()
            {
                InformationRequest = new HolidayInformationRequest
                {
                    Created = DateTime.Now.Date,
                    Status = (int)Entities.Enums.HolidaysStatus.Draft,
                    UserCanView = true,
                    User = HolidaysUserInfo.UserId,
                    Employee = HolidaysUserInfo.UserId,
                    EmployeeName = HolidaysUserInfo.EmployeeName,
                    Manager = HolidaysUserInfo.Manager,
                    ManagerName = HolidaysUserInfo.EmployeeManagerName,
                    Area = HolidaysUserInfo.Area,
                    Department = HolidaysUserInfo.Departamento
                },
                UserInfo = HolidaysUserInfo,
                HolidaysSummary = HolidaysSummary
            };

            await _navigationService.Navigate<HolidaysCalendarViewModel, HolidaysRequestContainer>(request);
        }

        /// <summary>
        /// The footer spinner wraps the load instead of the busy flag, so the list stays usable
        /// while the next page is fetched.
        /// </summary>
        private async Task DoLoadNextPage()
        {
            ShowFooterSpinner = true;

            await TryLoadMyHolidays(false);

            ShowFooterSpinner = false;
        }
        /// <summary>
        /// Dates are sent as yyyy-MM-dd, or null when no date is set. Status is sent only when at
        /// least one is selected, otherwise null. SortBy and SortDirection must have values, since
        /// .Value is read directly. The sort direction's API value is converted to an int.
        /// </summary>
        private BaseHolidaysFilterRequest GetHolidaysParams()
        {
            return new BaseHolidaysFilterRequest
            {
                From = _holidaysFilter?.FromDate?.Date.ToString("yyyy-MM-dd"),
                To = _holidaysFilter?.ToDate?.Date.ToString("yyyy-MM-dd"),
                Number = _holidaysFilter?.Number ?? string.Empty,
                User = _holidaysFilter?.User ?? string.Empty,
                Status = _holidaysFilter?.Status.Count > 0 ? _holidaysFilter.Status : null,
                PageIndex = _holidaysCurrentPage,
                PageSize = _holidaysItemsPerPage,
                SortBy = _holidaysFilter.SortBy.Value.GetApiValue(),
                SortDirection = Convert.ToInt32(_holidaysFilter.SortDirection.Value.GetApiValue())
            };
        }
        #endregion

        #region observables
        /// <summary>
        /// Set in InitializeAsync so the view can bind to each load's progress and outcome.
        /// </summary>
        public MvxNotifyTask LoadMyHolidaysTask { get; set; }
        public MvxNotifyTask LoadMyHolidayUserInfoTask { get; set; }
        public MvxNotifyTask LoadMyHolidayUserSummaryTask { get; set; }
        #endregion
    }
}
