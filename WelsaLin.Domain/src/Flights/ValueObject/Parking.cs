namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// Departure and arrival stands of a flight.
    /// </summary>
    public class Parking
    {
        public string DepartureStand { get; set; }

        public string ArrivalStand { get; set; }
    }
}
