using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    /// <summary>
    /// Adding a booked standby trip to the device calendar, and editing or removing that event.
    /// </summary>
    public interface IBaseTravelsAddToCalendarViewModel
    {
        bool IsCalendarAddButtonVisible { get; }
        bool AddedToCalendar { get; set; }
        string Description { get; }
        string Reminder1 { get; }
        string Reminder2 { get; }
        IMvxAsyncCommand CmdCreateEventToCalendar { get; }
        IMvxAsyncCommand CmdEditEventToCalendar { get; }
        IMvxAsyncCommand CmdDeleteEventFromCalendar { get; }
    }
}
