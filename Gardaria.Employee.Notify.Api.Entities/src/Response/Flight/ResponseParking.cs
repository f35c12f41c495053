/*
 * Departure and arrival stand strings with an instance ToEntity into the domain Parking. Because
 * ToEntity is an instance method, calling it through a null ResponseParking throws
 * NullReferenceException.
 */
using WelsaLin.Domain.Flights.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseParking
    {
        public string DepartureStand { get; set; }
        public string ArrivalStand { get; set; }

        public Parking ToEntity() =>
            new Parking
            {
                DepartureStand = DepartureStand,
                ArrivalStand = ArrivalStand
            };
    }
}
