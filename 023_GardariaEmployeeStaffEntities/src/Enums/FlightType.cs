namespace Gardaria.Employee.Staff.Entities.Enums
{
    /// <summary>
    /// Starts at 1, so a default (zero) value matches no named member.
    /// </summary>
    public enum FlightType
    {
        OutBoundFlight = 1,
        OutboundAndReturnFlight = 2, 
    }
}
