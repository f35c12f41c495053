/*
 * Contract for the flight search form. Trip type, user name, date, remaining standby counts,
 * origin, destination and both dates are read-only. The interface has no setters, so a bound view
 * changes them only through its commands.
 */
using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface ITravelsSearchFlightViewModel
    {
        bool IsRoundTrip { get; }
        string UserDisplayName { get; }
        string TodayDate { get; }
        string RemainingPriorityStandbys { get; }
        string RemainingStandardStandbys { get; }
        string OriginIata { get; }
        string OriginName { get; }
        string DestinationIata { get; }
        string DestinationName { get; }
        string DepartureDate { get; }
        string ReturnDate { get; }

        /// <summary>
        /// Choosing one-way or round trip is synchronous; every picker, the origin and destination
        /// swap and the search are async.
        /// </summary>
        IMvxCommand CmdOneWayTrip { get; }
        IMvxCommand CmdRoundTrip { get; }
        IMvxAsyncCommand CmdSelectOrigin { get; }
        IMvxAsyncCommand CmdSelectDestination { get; }
        IMvxAsyncCommand CmdSwitchOriginAndDestination { get; }
        IMvxAsyncCommand CmdSelectDepartureDate { get; }
        IMvxAsyncCommand CmdSelectReturnDate { get; }
        IMvxAsyncCommand CmdSearchFlights { get; }

    }
}
