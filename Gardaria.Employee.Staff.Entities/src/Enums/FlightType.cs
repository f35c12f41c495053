namespace Gardaria.Employee.Staff.Entities.Enums
{
    /// <summary>
    /// Starts at 1, so a default (zero) value matches no named member.
    /// </summary>
    public enum FlightType
    {
        OutBoundFlight = 1,
        OutboundAndReturnFlight = 2, 
        /// <summary>
        /// Other names of the one-way and the round trip used by the screens.
        /// </summary>
        OneWay = OutBoundFlight,
        Outbound = OutBoundFlight,
        SingleWay = OutBoundFlight,
        RoundTrip = OutboundAndReturnFlight,
        ROUNDTRIP = OutboundAndReturnFlight,
        ROUND_TRIP = OutboundAndReturnFlight,
        InboundOutbound = OutboundAndReturnFlight,
        Return = OutboundAndReturnFlight,
        RoundWay = OutboundAndReturnFlight,
        /// <summary>
        /// A trip whose outbound and return flights are booked as one pair.
        /// </summary>
        Paired = 3
    }
}
