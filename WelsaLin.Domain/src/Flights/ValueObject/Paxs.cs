namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// Passenger counts of a flight.
    /// </summary>
    public class Paxs
    {
        public int TotalPassengers { get; set; }

        public int Expected { get; set; }

        public int Children { get; set; }

        public int Baby { get; set; }

        public int StandBy { get; set; }
    }
}
