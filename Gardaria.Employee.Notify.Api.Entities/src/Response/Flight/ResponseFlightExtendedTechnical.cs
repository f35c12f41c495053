/*
 * Technical variant that adds delays and parking. ToTechnicalFlight maps both into a
 * FlightExtendedTechnical, whose common fields FillCommonInfo fills afterwards.
 */
using System.Collections.Generic;
using WelsaLin.Domain.Flights.ValueObjects;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseFlightExtendedTechnical : ResponseFlightExtended
    {
        public IEnumerable<ResponseFlightDelay> FlightDelays { get; set; }
        public ResponseParking Parking { get; set; }
    }

    public static class ResponseFlightExtendedTechnicalExtensions
    {
        public static FlightExtendedTechnical ToTechnicalFlight(this ResponseFlightExtendedTechnical context)
        {
            // Both FlightDelays and Parking must be set. A null FlightDelays makes Select throw,
            // and a null Parking throws on the instance call.
            return new FlightExtendedTechnical
            {
                FlightDelays = context.FlightDelays.ToEntities(),
                Parking = context.Parking.ToEntity()
            };
        }
    }
}
