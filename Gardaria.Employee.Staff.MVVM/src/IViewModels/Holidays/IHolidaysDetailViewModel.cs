using MvvmCross.Commands;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    /// <summary>
    /// Contract for the employee's view of one of their holiday requests, where an approved one can
    /// be cancelled or added to the device calendar.
    /// </summary>
    public interface IHolidaysDetailViewModel
    {
        HolidaysListItem HolidaysListItem { get; set; }
        bool CanCancelHoliday { get; }
        bool AddedToCalendar { get; set; }
        IMvxAsyncCommand CmdCanceledHoliday { get; }
        IMvxAsyncCommand CmdCreateEventToCalendar { get; }
        IMvxAsyncCommand CmdDeleteEventFromCalendar { get; }
    }
}
