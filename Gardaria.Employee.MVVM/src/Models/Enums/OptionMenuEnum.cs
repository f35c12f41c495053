/*
 * Option menu entries numbered from 1, so the default value zero matches no entry.
 */
namespace Gardaria.Employee.MVVM.Models.Enums
{
    public enum OptionMenuEnum
    {
        Calendar = 1,
        Reports,
        SharedCalendar,
        Flights
    }
}
