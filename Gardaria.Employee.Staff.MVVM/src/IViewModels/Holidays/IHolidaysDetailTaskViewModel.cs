using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    /// <summary>
    /// Contract for a manager's view of one holiday request, where it can be approved or denied.
    /// </summary>
    public interface IHolidaysDetailTaskViewModel
    {
        HolidaysListItem HolidaysListItem { get; set; }
        /// <summary>
        /// True only while the request waits for the manager (sent, or cancellation pending).
        /// </summary>
        bool IsNeedManagerAction { get; }
        IMvxAsyncCommand CmdApproveHolidayCommand { get; }
        IMvxAsyncCommand CmdDeniedHolidayCommand { get; }
        /// <summary>
        /// Notify task of the load by id; the view can bind to its state to show loading or error.
        /// </summary>
        MvxNotifyTask LoadHolidayByIdTask { get; }
    }
}
