/*
 * Data for an assignment: a crew id, an integer status and a route. The route carries the duty
 * key, pairing, rank and its report, start, end and published times. There is no logic, and Route
 * stays null unless it is set.
 */
using System;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Hop
{

    public class HopOnAssignmentResponse
    {
        public HopOnAssignmentRouteResponse Route { get; set; }
        /// <summary>
        /// Status is an int here, while HopOnRouteDto keeps its Status as a string.
        /// </summary>
        public int Status { get; set; }
        public int CrewId { get; set; }
    }

    public class HopOnAssignmentRouteResponse
    {
        public string UncrewedDutyKey { get; set; }
        public string Pairing { get; set; }
        public DateTime ReportTime { get; set; }
        public DateTime StartRouteDate { get; set; }
        public DateTime EndRouteDate { get; set; }
        public DateTime PublishedOn { get; set; }
        public string Rank { get; set; }
    }
}
