/*
 * Cabin variant of the extended flight with a Commission. ToCabinFlight returns a new
 * FlightExtendedCabin, and ResponseFlightExtended.ToEntity then fills its shared fields through
 * FillCommonInfo.
 */
using WelsaLin.Domain.Flights.ValueObjects;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseFlightExtendedCabin : ResponseFlightExtended
    {
        public ResponseCommission Commission { get; set; }
    }

    public static class ResponseFlightExtendedCabinExtensions
    {
        public static FlightExtendedCabin ToCabinFlight(this ResponseFlightExtendedCabin context) =>
            new FlightExtendedCabin();
    }
}
