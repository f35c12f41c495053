/*
 * Holds a delay kind and duration and maps them, one at a time or as a sequence, to domain
 * FlightDelay values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseFlightDelay
    {
        public string Kind { get; set; }
        public TimeSpan DelayTime { get; set; }

        public WelsaLin.Domain.Flights.ValueObject.FlightDelay ToEntity() =>
            new WelsaLin.Domain.Flights.ValueObject.FlightDelay
            {
                Kind = Kind,
                DelayTime = DelayTime
            };
    }

    public static class ResponseFlightDelaysExtensions
    {
        /// <summary>
        /// Select is lazy, so each enumeration builds new FlightDelay objects. A null sequence
        /// makes Select throw ArgumentNullException at once, which ToTechnicalFlight runs into when
        /// FlightDelays is null.
        /// </summary>
        public static IEnumerable<WelsaLin.Domain.Flights.ValueObject.FlightDelay> ToEntities(this IEnumerable<ResponseFlightDelay> context) =>
            context.Select(flightDelay => flightDelay.ToEntity());
    }
}
