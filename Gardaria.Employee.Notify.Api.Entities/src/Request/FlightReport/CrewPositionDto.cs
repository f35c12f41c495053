/*
 * Crew position with a code and description. Its id is a byte, so ids range from 0 to 255.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    [ExcludeFromCodeCoverage]
    public class CrewPositionDto
    {
        public byte Id { get; set; }
        public string Code { get; set; }  
        public string Description { get; set; }  
    }
}
