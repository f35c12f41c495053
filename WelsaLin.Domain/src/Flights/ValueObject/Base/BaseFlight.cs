using System;

namespace WelsaLin.Domain.Flights.ValueObject.Base
{
    /// <summary>
    /// Key fields of a flight leg: operation date, flight number, leg code and departure.
    /// </summary>
    public class BaseFlight
    {
        public DateTime OperationDate { get; set; }

        public short FlightNumber { get; set; }

        public string LegCode { get; set; }

        public string Departure { get; set; }
    }
}
