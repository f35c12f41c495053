/*
 * Aircraft reference in a flight report, identified only by its registration.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class AircraftDto
    {
        public string AircraftRegistrationId { get; set; }
    }
}
