/*
 * Pairs one flight report with the flight it belongs to.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FlightReportAggregateDto
    {
        public FlightReportDto Report { get; set; }
        public FlightDto Flight { get; set; }
    }
}
