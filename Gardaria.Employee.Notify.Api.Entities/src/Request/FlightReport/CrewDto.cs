/*
 * Crew member in a flight report: a numeric id, a name, and a position given as a CrewPositionDto.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class CrewDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public CrewPositionDto Rank { get; set; }
    }
}
