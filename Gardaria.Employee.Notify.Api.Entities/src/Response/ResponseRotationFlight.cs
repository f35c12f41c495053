using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// One flight of a rotation. FlightDate, DepartureTime, ArrivalTime and BlockHours arrive as ISO
    /// date-time text ("yyyy-MM-ddTHH:mm:ss"); converters may overwrite them with display text.
    /// </summary>
    public class ResponseRotationFlight
    {
        public string FlightDate { get; set; }
        public string FlightNumber { get; set; }
        public string Departure { get; set; }
        public string Arrival { get; set; }
        public string LegCode { get; set; }
        public long Carrier { get; set; }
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

    public static class ResponseRotationFlightExtensions
    {
        /// <summary>
        /// Maps each flight in order; mapping is deferred until enumeration.
        /// </summary>
        public static IEnumerable<RotationFlight> ToEntities(this IEnumerable<ResponseRotationFlight> context)
        {
            return context.Select(ToEntity);
        }

        /// <summary>
        /// Straight field copy; the text fields keep the form they arrived in.
        /// </summary>
        public static RotationFlight ToEntity(this ResponseRotationFlight context) =>
            new RotationFlight
            {
                FlightDate = context.FlightDate,
                FlightNumber = context.FlightNumber,
                Departure = context.Departure,
                Arrival = context.Arrival,
                LegCode = context.LegCode,
                Carrier = context.Carrier,
                DepartureScheduledTime = context.DepartureScheduledTime,
                DepartureTime = context.DepartureTime,
                DepartureTimeType = context.DepartureTimeType,
                ArrivalScheduledTime = context.ArrivalScheduledTime,
                ArrivalTime = context.ArrivalTime,
                ArrivalTimeType = context.ArrivalTimeType,
                TripDay = context.TripDay,
                RegistrationId = context.RegistrationId,
                BlockHours = context.BlockHours,
                DHC = context.DHC
            };
    }
}
