using System.Collections.Generic;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Moc
{
    /// <summary>
    /// Data to prefill a maintenance report: the aircraft the crew member flies today and their most
    /// recent flight, which may be missing.
    /// </summary>
    public class ResponseMocData
    {
        public List<string> DayAircrafts { get; set; }
        public ResponseFlightExtended RecentFlight { get; set; }
    }
}
