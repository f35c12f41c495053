/*
 * Contract for the bookings list screen: a settable bindable list of booking items, read-only
 * empty and refreshing flags, and async commands to open an item, open filters, delete a draft and
 * refresh by pull.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.Booking
{
    public interface IBookingListViewModel
    {
        bool IsRefreshing { get; }
        bool IsBookingListEmpty { get; }
        MvxObservableCollection<BookingInfoListItem> BookingList { get; set; }
        IMvxAsyncCommand<BookingInfoListItem> CmdItemSelected { get; }
        IMvxAsyncCommand CmdOpenFiltersPage { get; }
        /// <summary>
        /// Receives the BookingInfoListItem to delete as its parameter.
        /// </summary>
        IMvxAsyncCommand<BookingInfoListItem> CmdDeleteBookingDraft { get; }
        IMvxAsyncCommand CmdPullRefresh { get; }
    }
}
