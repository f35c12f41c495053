using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    /// <summary>
    /// Slot times set by traffic control. Each is null when no slot was given.
    /// </summary>
    public class FlightTrafficControlTime
    {
        /// <summary>
        /// Gets or sets Date of departure calculated by traffic control
        /// </summary>
        public DateTime? Ctot { get;set;}

        /// <summary>
        /// Gets or sets Time of traffic control calculated by traffic control
        /// </summary>
        public DateTime? Tsat { get;set;}
    }
}
