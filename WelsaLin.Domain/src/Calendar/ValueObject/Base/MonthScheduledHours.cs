/*
 * Scheduled hours for one month, with a lookup by month and year.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    public class MonthScheduledHours
    {
        public int Month { get; set; }

        public int Year { get; set; }

        public TimeSpan ScheduledHours { get; set; }

        /// <summary>
        /// TotalHours keeps hours beyond 24, so 49 hours 5 minutes shows "49:05".
        /// </summary>
        public string FormattedScheduledHours => $"{(int)ScheduledHours.TotalHours:00}:{ScheduledHours.Minutes:00}";
    }

    public static class MonthScheduledHoursExtensions
    {
        /// <summary>
        /// Returns the first match, or null when there is none.
        /// </summary>
        public static MonthScheduledHours FindByMonthAndYear(this IEnumerable<MonthScheduledHours> context, DateTime date)
           => context.FirstOrDefault(element => element.Month == date.Month && element.Year == date.Year);
    }
}
