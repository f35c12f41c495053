/*
 * Contract for the travels entry screen: four settable CanGo flags, one for each request type,
 * each paired with an async command that opens it.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels
{
    public interface IMainTravelsViewModel
    {
        bool CanGoPriorityStandbys { get; set; }
        bool CanGoStandardStandbys { get; set; }
        bool CanGoServiceFlights { get; set; }
        bool CanGoZedRequests { get; set; }
        IMvxAsyncCommand CmdGoRequestPrioritaryStandby { get; }
        IMvxAsyncCommand CmdGoRequestStandby { get; }
        IMvxAsyncCommand CmdGoRequestServiceFlight { get; }
        IMvxAsyncCommand CmdGoRequestZEDFligh { get; }
        /// <summary>
        /// CmdGoBooking has no matching CanGo flag.
        /// </summary>
        IMvxAsyncCommand CmdGoBooking { get; }

    }
}
