/*
 * Lists reminder time units, each tagged through TraslationKey with the key for its translated
 * name.
 */
using Gardaria.Employee.Staff.Entities.Attributes;

namespace Gardaria.Employee.Services.Models
{
    public enum TimeUnits
    {
        [TraslationKey("Reminder_Minutes")]
        Minutes,
        [TraslationKey("Reminder_Hours")]
        Hours,
        [TraslationKey("Reminder_Days")]
        Days
    }
}
