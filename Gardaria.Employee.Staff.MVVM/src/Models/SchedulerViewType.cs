/*
 * Scale of a scheduler view, numbered explicitly from 1, so a default value of 0 matches none of
 * its members.
 */
namespace Gardaria.Employee.Staff.MVVM.Models
{
    public enum SchedulerViewType
    {
        Normal = 1,
        Month = 2,
        Year = 3
    }
}
