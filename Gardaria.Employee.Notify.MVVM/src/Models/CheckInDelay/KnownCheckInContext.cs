/*
 * Kinds of check-in context: absence, cancellation or delay.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.CheckInDelay
{
    public enum KnownCheckInContext
    {
        Absence,
        Cancel,
        Delay
    }
}
