/*
 * One sector flown during a line check: sector label, aircraft registration, flight number,
 * departure, arrival and block time. All are strings with no format enforced.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request
{
    [ExcludeFromCodeCoverage]
    public class SectorInfoRequest
    {
        public string Sector { get; set; }
        public string AircraftRegistration { get; set; }
        public string FlightNumber { get; set; }
        public string Departure { get; set; }
        public string Arrival { get; set; }
        public string BlockTime { get; set; }
    }
}
