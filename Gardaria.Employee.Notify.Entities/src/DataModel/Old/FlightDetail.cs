/*
 * Flat record of a single flight leg with scheduled and actual times, tail number, block hours and
 * trip day, on top of the base notify entity fields.
 */
using System;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel.Old
{
    public class FlightDetail : NotifyBaseEntity
    {
        public FlightDetail() { }


        public string Arrival { get; set; }

        public float BlockHours { get; set; }

        public string DHC { get; set; }

        public string Departure { get; set; }

        /// <summary>
        /// The DateTime fields are non-nullable, so a value that is never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime DepartureDate { get; set; }

        public string Name { get; set; }

        public System.DateTime ScheduledTimeOfArrival { get; set; }

        public System.DateTime ScheduledTimeOfDeparture { get; set; }

        public string TailNumber { get; set; }

        public System.DateTime TimeOfArrival { get; set; }

        public System.DateTime TimeOfDeparture { get; set; }

        public int TripDay { get; set; }

        public int FlightNumber { get; set; }
    }
}
