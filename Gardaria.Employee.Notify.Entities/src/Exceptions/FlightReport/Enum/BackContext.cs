/*
 * Back contexts, Flight at 0 through EmployeePersonalFlightDetail at 3.
 */
namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum
{
    public enum BackContext
    {
        Flight,
        FlightReport,
        Simulator,
        EmployeePersonalFlightDetail
    }
}
