/*
 * Identifies a flight by number, operation date, departure, leg code and carrier.
 */
using System;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class FlightKey
    {
        public int FlightNumber { get; set; }

        public DateTime OperationDate { get; set; }

        public string Departure { get; set; }

        public string LegCode { get; set; }

        public int CarrierId { get; set; }
    }
}
