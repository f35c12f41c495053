/*
 * Holds Ctot, Tsat, Tobt and Rea, and maps them together with an airport offset into a domain
 * FlightTrafficControlTime.
 */
using System;
using WelsaLin.Domain.Flights.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseFlightTrafficControlTime
    {
        public DateTime? Ctot { get; set; }
        public DateTime? Tsat { get; set; }
        public DateTime? Tobt { get; set; }
        public bool Rea { get; set; }
    }

    public static class ResponseFlightTrafficControlTimeExtensions
    {
        /// <summary>
        /// context may be null: the times then come out null and Rea comes out false, while
        /// AirportOffSet is still set. The times are copied unchanged; the offset is stored beside
        /// them, not applied to them.
        /// </summary>
        public static FlightTrafficControlTime ToEntity(this ResponseFlightTrafficControlTime context, TimeSpan airportOffSet) =>
            new FlightTrafficControlTime
            {
                Ctot = context?.Ctot,
                Tsat = context?.Tsat,
                Tobt = context?.Tobt,
                Rea = context?.Rea ?? false,
                AirportOffSet = airportOffSet
            };
    }
}
