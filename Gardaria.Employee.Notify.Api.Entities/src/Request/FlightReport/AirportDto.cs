/*
 * Airport reference in a flight report, identified only by its IATA code.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class AirportDto
    {
        public string IataCode { get; set; }
    }
}
