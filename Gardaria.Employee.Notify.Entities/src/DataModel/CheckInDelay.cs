/*
 * Delay entry that keeps the date and the time of day in separate fields, plus a free-text reason.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CheckInDelay
    {
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
        public string Reason { get; set; }
    }
}
