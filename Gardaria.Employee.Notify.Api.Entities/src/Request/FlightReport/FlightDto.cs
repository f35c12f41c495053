/*
 * Flight summary for a report: flight identity, actual and scheduled departure times, aircraft,
 * arrival airport, and the pilot in command as a CrewDto.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class FlightDto
    {
        public FlightIdDto FlightId { get; set; }
        public DateTime ActualTimeOfDeparture { get; set; }
        public DateTime ScheduleDateTimeOfDeparture { get; set; }
        public AircraftDto Aircraft { get; set; }
        public AirportDto Arrival { get; set; }
        public CrewDto PilotInCommand { get; set; }
    }
}
