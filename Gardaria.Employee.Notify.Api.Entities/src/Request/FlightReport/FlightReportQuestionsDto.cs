/*
 * Root of the flight report question tree: departure and arrival sections plus delay categories.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FlightReportQuestionsDto
    {
        public SectionDto DepartureSection { get; set; }
        public SectionDto ArrivalSection { get; set; }
        public IList<CategoryDto> Categories { get; set; }
    }
}
