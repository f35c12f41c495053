using WelsaLin.Domain.Flights.ValueObject.Base;

namespace WelsaLin.Domain.Flights.ValueObjects
{
    /// <summary>
    /// A flight as the technical crew sees it (slot times, delays and stands); FlightJsonConverter
    /// restores a stored flight as this type when it has a TrafficControlTime.
    /// </summary>
    public class FlightExtendedTechnical : FlightExtended
    {
    }
}
