namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// Service type code of a flight with its description.
    /// </summary>
    public class FlightServiceType
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }
}
