/*
 * Holds one flight leg shown inside a calendar activity and turns it into a flight-change handover
 * for a crew member.
 */
using Newtonsoft.Json;
using System;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Flights.ValueObject.Base;
using Gardaria.Employee.Entities.DataModel.Users;
using WelsaLin.Domain.Handover.ValueObject;
using WelsaLin.Domain.Handover.Enum;
using Category = WelsaLin.Domain.Handover.Enum.Category;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class CalendarFlight
    {
        public int FlightNumber { get; set; }

        public string Departure { get; set; }

        public string Arrival { get; set; }

        public DateTime Begin { get; set; }

        public DateTime End { get; set; }

        public FlightExtended Flight { get; set; }
        public bool IsPositional { get; set; }
        public string UserTrainingIndicator { get; set; }

        public string FormatDescription { get => $"{FlightNumber} {Departure}-{Arrival}"; }

        /// <summary>
        /// Requires Flight to be set, as do ToHandover and HasToAddCancelPositionalFlightButton.
        /// </summary>
        public string FormatDuration { get => $"{Flight.LastTimeOfDepartureFormated} - {Flight.LastTimeOfArrivalFormated}"; }

        public string Color { get; set; }

        public Handover ToHandover(EmployeeUser user)
        {
            var handover = new Handover();
            handover.Title = $"{Category.FlightChanges.GetDescription()} - {user.CrewData.Rank} {user.CrewData.Check} ({user.CrewData.CrewId}) ({user.CrewData.Base})";
            // The "/" in M/d/yy is the current culture's date separator, so the output differs
            // between cultures.
            handover.Description = $"{FlightNumber} ({Departure} {Flight.LastTimeOfDeparture:M/d/yy}) - ({Arrival} {Flight.LastTimeOfArrival:M/d/yy})";
            handover.CrewId = user.CrewData.CrewId;
            handover.FlightNumber = FlightNumber.ToString();
            // Only the operation date is kept as metadata, serialized to JSON.
            handover.Metadata = JsonConvert.SerializeObject(Flight.OperationDate);
            return handover;
        }

        /// <summary>
        /// True only for a positional leg whose latest departure time is now or later, compared
        /// with DateTime.UtcNow.
        /// </summary>
        public bool HasToAddCancelPositionalFlightButton => this.IsPositional && Flight.LastTimeOfDeparture >= DateTime.UtcNow;
    }
}
