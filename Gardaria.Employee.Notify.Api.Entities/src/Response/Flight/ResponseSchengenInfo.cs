/*
 * Two flags, IsDepartureSchengen and IsArrivalSchengen, with the same names as the flags on
 * ResponseFlightExtended.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseSchengenInfo
    {
        public bool IsDepartureSchengen { get; set; }
        public bool IsArrivalSchengen { get; set; }
    }
}
