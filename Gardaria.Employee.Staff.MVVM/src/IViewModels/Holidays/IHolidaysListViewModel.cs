/*
 * Contract a view binds to for the holidays list screen. It holds the user's HolidaysUserInfo and
 * a settable list of HolidaysListItem entries, plus a footer spinner flag and read-only empty,
 * manager and formatted availability values. Async commands open the task list, create a request,
 * select an item, refresh by pull, fetch the next page and open filters.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    public interface IHolidaysListViewModel
    {
        HolidaysUserInfo HolidaysUserInfo { get; set; }
        MvxObservableCollection<HolidaysListItem> Holidays { get; set; }
        bool ShowFooterSpinner { get; set; }
        bool IsHolidaysEmpty { get; }
        bool IsManager { get; }
        string EmptyMessage { get; }
        /// <summary>
        /// Availability amounts for this year and last year are both exposed as ready-formatted
        /// strings.
        /// </summary>
        string FormattedAvailabilityAmount { get; }
        string FormattedAvailabilityLastYearAmount { get; }
        IMvxAsyncCommand CmdOpenMyHolidaysTasksCommand { get; }
        IMvxAsyncCommand CmdCreateNewHolidaysCommand { get; }
        /// <summary>
        /// Takes the tapped HolidaysListItem as its command parameter.
        /// </summary>
        IMvxAsyncCommand<HolidaysListItem> CmdItemSelected { get; }
        IMvxAsyncCommand CmdPullToRefresh { get; }
        IMvxAsyncCommand CmdFetchNextPage { get; }
        IMvxAsyncCommand CmdOpenFiltersPage { get; }
    }
}
