using System.Collections.Generic;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// Data to prefill a maintenance report: the aircraft the crew member flies today and their most
    /// recent flight (a technical crew's flight, as the converter builds only a cabin or technical
    /// one), which may be missing.
    /// </summary>
    public class ResponseMocData
    {
        public List<string> DayAircrafts { get; set; }
        public ResponseFlightExtendedTechnical RecentFlight { get; set; }
    }
}
