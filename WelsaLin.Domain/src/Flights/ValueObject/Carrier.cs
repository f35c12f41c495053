namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// Airline carrier of a flight; CarrierId is a short.
    /// </summary>
    public class Carrier
    {
        public short CarrierId { get; set; }

        public string Code { get; set; }

        public string AlternateCode { get; set; }

        public string CarrierName { get; set; }
    }
}
