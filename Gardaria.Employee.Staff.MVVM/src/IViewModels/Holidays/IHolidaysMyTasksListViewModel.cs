/*
 * Contract for the list of holiday tasks. It exposes a bindable collection, flags for the empty
 * list, spinners, filters and user-info loading, and an optional pending count. Async commands
 * handle selection, refresh, paging and filters.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    public interface IHolidaysMyTasksListViewModel
    {
        MvxObservableCollection<HolidaysListItem> HolidaysTasks { get; }
        bool IsMyHolidaysTasksEmpty { get; }
        bool ShowFooterSpinner { get; }
        bool IsLoadingUserInfo { get; }
        bool ShowPullRefreshSpinner { get; }
        bool HaveFilters { get; }
        bool IsFilterVisible { get; }
        string EmptyMessage { get; }
        /// <summary>
        /// Nullable, so no value stays distinct from a count of zero.
        /// </summary>
        int? TasksPending { get; }
        IMvxAsyncCommand<HolidaysListItem> CmdItemSelected { get; }
        IMvxAsyncCommand CmdPullToRefresh { get; }
        IMvxAsyncCommand CmdFetchNextPage { get; }
        IMvxAsyncCommand CmdOpenFiltersPage { get; }
        /// <summary>
        /// The only settable member, an MvxNotifyTask wrapping the load so a view can bind to its
        /// completion and fault state.
        /// </summary>
        MvxNotifyTask LoadMyHolidaysTasks { get; set; }
    }
}
