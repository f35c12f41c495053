using System;

namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// One delay of a flight; Kind is "Departure" or "Arrival".
    /// </summary>
    public class FlightDelay
    {
        public string Kind { get; set; }

        public TimeSpan DelayTime { get; set; }
    }
}
