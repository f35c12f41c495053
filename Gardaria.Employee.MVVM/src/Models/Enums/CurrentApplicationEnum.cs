/*
 * Identifies the running app variant. None has the value zero, so it is the default.
 */
namespace Gardaria.Employee.MVVM.Models.Enums
{
    public enum CurrentApplicationEnum
    {
        None,
        Notify,
        Staff,
        StaffTravels
    }
}
