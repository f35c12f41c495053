/*
 * One flight inside a rotation; date, flight number and block hours are strings, while carrier,
 * trip day and DHC are longs.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler
{
    public class RotationFlight
    {
        public string FlightDate { get; set; }
        
        public string FlightNumber { get; set; }
        
        public string Departure { get; set; }
        
        public string Arrival { get; set; }
        
        public string LegCode { get; set; }
        
        public long Carrier { get; set; }
        
        /// <summary>
        /// Scheduled times are DateTime, while the matching DepartureTime and ArrivalTime are
        /// strings paired with a type label.
        /// </summary>
        public DateTime DepartureScheduledTime { get; set; }
        
        public string DepartureTime { get; set; }
        
        public string DepartureTimeType { get; set; }
        
        public DateTime ArrivalScheduledTime { get; set; }
        
        public string ArrivalTime { get; set; }
        
        public string ArrivalTimeType { get; set; }
        
        public long TripDay { get; set; }
        
        public string RegistrationId { get; set; }
        
        public string BlockHours { get; set; }
        
        public long DHC { get; set; }
    }
}
