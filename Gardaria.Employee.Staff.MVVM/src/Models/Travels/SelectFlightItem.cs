using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels
{
    /// <summary>
    /// One row of the flight picker's list: wraps the flight the search returned and gives the
    /// texts the row shows.
    /// </summary>
    public class SelectFlightItem
    {
        public SelectFlightItem(BoundFlight value)
        {
            Value = value;
        }

        /// <summary>
        /// The flight as the server returned it; picking the row hands this on to the request.
        /// </summary>
        public BoundFlight Value { get; }

        /// <summary>
        /// Carrier code followed by the number, e.g. "AB1234".
        /// </summary>
        public string FlightNumber => Value.FlightNumber;

        public string DepartureTime => Value.Departure.ToString("HH:mm");

        public string ArrivalTime => Value.Arrival.ToString("HH:mm");

        public long AvailableSeats => Value.Seats;

        /// <summary>
        /// False when the flight has no seat left; the row then shows the seat count in red.
        /// </summary>
        public bool HasAvailableSeats => Value.Seats > 0;

        /// <summary>
        /// Standby requests already made on this flight.
        /// </summary>
        public long RequestedStandby => Value.SoldStandBy;
    }
}
