/*
 * Read-only contract for a booking detail screen covering a one-way or round trip. It exposes the
 * PNR, the airports, outbound and inbound flight data as display strings, the passengers and the
 * amounts. Flags disable or show cancel and move actions per leg or for the whole booking, and
 * each action has its own async command.
 */
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.Booking
{
    public interface IBookingDetailViewModel
    {
        ObservableCollection<BeneficiaryModel> Passengers { get; }
        bool IsRefreshing { get; }
        /// <summary>
        /// Cancelling is governed by disabled flags per leg and a visible flag for the whole
        /// booking, while moving uses visible flags for each leg and for the booking.
        /// </summary>
        bool IsCancelOutboundDisabled { get; }
        bool IsCancelInboundDisabled { get; }
        bool IsCancelBookingVisible { get; }
        bool IsRoundTrip { get; }
        bool IsMoveInboundVisible { get; }
        bool IsMoveOutboundVisible { get; }
        bool IsMoveBookingVisible { get; }
        string PNR { get; }
        string OriginAirportName { get; }
        string OriginAirportIata { get; }
        string DestinationAirportName { get; }
        string DestinationAirportIata { get; }
        /// <summary>
        /// Dates, times, durations and seats are all strings, so any formatting happens in the
        /// implementation rather than the view.
        /// </summary>
        string OutboundFlightDate { get; }
        string OutboundFlightNumber { get; }
        string OutboundFlightDepartureTime { get; }
        string OutboundFlightArrivalTime { get; }
        string OutboundFlightDuration { get; }
        string OutboundFlightSeats { get; }
        string OutboundFlightSoldStandBy { get; }
        /// <summary>
        /// The inbound members mirror the outbound ones one for one.
        /// </summary>
        string InboundFlightDate { get; }
        string InboundFlightNumber { get; }
        string InboundFlightDepartureTime { get; }
        string InboundFlightArrivalTime { get; }
        string InboundFlightDuration { get; }
        string InboundFlightSeats { get; }
        string InboundFlightSoldStandBy { get; }
        string InKindRetributionPerPax { get; }
        string TotalAmount { get; }
        /// <summary>
        /// Cancel captions are exposed per leg, so the text can differ between outbound and
        /// inbound.
        /// </summary>
        string ButtonCancelInboundText { get; }
        string ButtonCancelOutboundText { get; }
        IMvxAsyncCommand CmdCancelOutboundFlight { get; }
        IMvxAsyncCommand CmdCancelInboundFlight { get; }
        IMvxAsyncCommand CmdCancelBooking { get; }
        IMvxAsyncCommand CmdMoveOutboundFlight { get; }
        IMvxAsyncCommand CmdMoveInboundFlight { get; }
        IMvxAsyncCommand CmdMoveBooking { get; }
        /// <summary>
        /// Refreshes the crew; takes no parameter like the other commands here.
        /// </summary>
        IMvxAsyncCommand CmdRefreshCrew { get; }
    }
}
