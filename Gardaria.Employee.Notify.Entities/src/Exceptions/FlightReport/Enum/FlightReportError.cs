/*
 * Reasons a flight report action fails, numbered 0 to 3.
 */
namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum
{
    public enum FlightReportError
    {
        FlightNotFound,
        CrewNotInFlight,
        DuplicateFlight,
        OnlyPilotInCommandCanUpdate
    }
}
