using System;
using System.Collections.Generic;
using System.Globalization;

namespace WelsaLin.CrossCutting.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight of the Monday of the date's week (weeks run Monday to Sunday), keeping its Kind.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date)
        {
            var daysSinceMonday = ((int)date.DayOfWeek + 6) % 7;

            return date.Date.AddDays(-daysSinceMonday);
        }

        /// <summary>
        /// Day name and day of month in the current culture, e.g. "lunes 12" or "Monday 12".
        /// </summary>
        public static string GetNameAndNumberOfDay(this DateTime date)
        {
            return date.ToString("dddd d", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The 42 days (six whole weeks, Monday first) of a month grid: from the Monday of the
        /// week holding the given date onwards.
        /// </summary>
        public static List<DateTime> GetMonthDaysInSixWeeks(DateTime firstDayOfMonth)
        {
            var start = firstDayOfMonth.StartOfWeek();
            var days = new List<DateTime>(42);

            for (var i = 0; i < 42; i++)
            {
                days.Add(start.AddDays(i));
            }

            return days;
        }
    }
}
