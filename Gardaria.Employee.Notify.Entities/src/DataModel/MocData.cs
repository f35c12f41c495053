/*
 * Bundles the aircraft codes for a day with the most recent flight, held as FlightExtended.
 */
using System.Collections.Generic;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocData
    {
        public List<string> DayAircrafts { get; set; }
        public FlightExtended RecentFlight { get; set; }
    }
   
}
