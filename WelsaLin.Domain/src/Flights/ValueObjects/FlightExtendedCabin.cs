using WelsaLin.Domain.Flights.ValueObject.Base;

namespace WelsaLin.Domain.Flights.ValueObjects
{
    /// <summary>
    /// A flight as the cabin crew sees it; FlightJsonConverter restores a stored flight as this
    /// type when it has no TrafficControlTime.
    /// </summary>
    public class FlightExtendedCabin : FlightExtended
    {
    }
}
