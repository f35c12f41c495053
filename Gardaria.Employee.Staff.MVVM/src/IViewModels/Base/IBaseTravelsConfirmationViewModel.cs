/*
 * Read-only contract for a booking confirmation screen. Every property is get-only, so the view
 * only displays what the implementation computed, and its only actions are two async commands.
 * Passengers, per-passenger taxes for each leg and purchased extras come as enumerables. The
 * route, the flight details for each leg, the retribution and the total arrive as preformatted
 * strings, so formatting and culture choices live in the implementation and not in the view.
 */
using System.Collections.Generic;
using MvvmCross.Commands;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    public interface IBaseTravelsConfirmationViewModel
    {
        public IEnumerable<BeneficiaryExtended> Passengers { get; }

        public IEnumerable<RatePaxPrice> OutboundFlightTaxes { get; }

        public IEnumerable<RatePaxPrice> InboundFlightTaxes { get; }

        public IEnumerable<ServiceExtra> PurchasedServices { get; }

        // Flight section
        public bool IsOutboundVisible { get; }
        public bool IsInboundVisible { get; }
        public string ConfirmationHeader { get; }
        public string MailSentDisclaimer { get; }

        // Origin & destination
        public string OriginAirportName { get; }
        public string OriginAirportIata { get; }
        public string DestinationAirportName { get; }
        public string DestinationAirportIata { get; }

        // Outbound flight
        public string OutboundFlightDate { get; }
        public string OutboundFlightNumber { get; }
        public string OutboundFlightDepartureTime { get; }
        public string OutboundFlightArrivalTime { get; }
        public string OutboundFlightDuration { get; }

        // Inbound flight
        public string InboundFlightDate { get; }
        public string InboundFlightNumber { get; }
        public string InboundFlightDepartureTime { get; }
        public string InboundFlightArrivalTime { get; }
        public string InboundFlightDuration { get; }

        // Other aspects
        public string InKindRetributionPerPax { get; }
        public string TotalAmount { get; }
        public FlightType FlightType { get; }

        public IMvxAsyncCommand CmdBookAnotherFlight { get; }
        public IMvxAsyncCommand CmdGoMyBookings { get; }
    }
}
