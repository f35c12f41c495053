/*
 * Stored flight report holding creation and update times, departure and arrival facility answers
 * and a departure delay report.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FlightReportDto
    {
        public int Id { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime UpdateOn { get; set; }
        public FacilityDto DepartureFacility { get; set; }
        public FacilityDto ArrivalFacility { get; set; }
        public DelayReportDto DepartureDelay { get; set; }
    }
}
