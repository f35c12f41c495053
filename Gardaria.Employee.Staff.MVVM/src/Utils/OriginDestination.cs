/*
 * Static slots holding the chosen origin and destination airports, shared by every caller in the
 * process.
 */
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Utils
{
    public static class OriginDestination
    {
        public static ResponseAirportsDto Origin { get; set; }

        public static ResponseAirportsDto Destination { get; set; }
    }
}
