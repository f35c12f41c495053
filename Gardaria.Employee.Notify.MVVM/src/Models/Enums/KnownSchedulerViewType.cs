/*
 * Scheduler view types start at 1, so Month is 2 and Year is 3.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
    public enum KnownSchedulerViewType
    {
        Normal = 1,
        Month,
        Year,
    }
}
