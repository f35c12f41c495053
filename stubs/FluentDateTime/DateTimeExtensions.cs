// Stand-in for FluentDateTime: the date arithmetic the app calls, computed with System.DateTime.
// Results keep the DateTimeKind of the date they start from.
using System;
using FluentDate;

namespace FluentDateTime
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The same day at 00:00:00.000.
        /// </summary>
        public static DateTime BeginningOfDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0, date.Kind);
        }

        /// <summary>
        /// The same day at 23:59:59.999.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999, date.Kind);
        }

        /// <summary>
        /// The first day of the month at 00:00:00.000.
        /// </summary>
        public static DateTime BeginningOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1, 0, 0, 0, 0, date.Kind);
        }

        /// <summary>
        /// The last day of the month at 23:59:59.999.
        /// </summary>
        public static DateTime EndOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), 23, 59, 59, 999, date.Kind);
        }

        /// <summary>
        /// One day earlier, same time.
        /// </summary>
        public static DateTime PreviousDay(this DateTime date)
        {
            return date.AddDays(-1);
        }

        /// <summary>
        /// One month earlier, same time; the day is cut to the month's last (31 March gives 29 or
        /// 28 February).
        /// </summary>
        public static DateTime PreviousMonth(this DateTime date)
        {
            return date.AddMonths(-1);
        }

        /// <summary>
        /// The date the span before this one, e.g. today.Before(1.Weeks()).
        /// </summary>
        public static DateTime Before(this DateTime date, FluentTimeSpan span)
        {
            return span.Before(date);
        }

        /// <summary>
        /// A span of weeks counted from this date, e.g. today.Weeks(1).Before().
        /// </summary>
        public static FluentTimeSpan Weeks(this DateTime date, int weeks)
        {
            return new FluentTimeSpan(TimeSpan.FromDays(7 * weeks), date);
        }

        /// <summary>
        /// A span of days counted from this date, e.g. today.Days(30).Before().
        /// </summary>
        public static FluentTimeSpan Days(this DateTime date, int days)
        {
            return new FluentTimeSpan(TimeSpan.FromDays(days), date);
        }
    }

    public static class NumberExtensions
    {
        /// <summary>
        /// A span of weeks, e.g. 1.Weeks().Before(today).
        /// </summary>
        public static FluentTimeSpan Weeks(this int weeks)
        {
            return new FluentTimeSpan(TimeSpan.FromDays(7 * weeks), null);
        }

        /// <summary>
        /// A span of days, e.g. 30.Days().Before(today).
        /// </summary>
        public static FluentTimeSpan Days(this int days)
        {
            return new FluentTimeSpan(TimeSpan.FromDays(days), null);
        }
    }
}

namespace FluentDate
{
    /// <summary>
    /// A length of time, optionally counted from a date.
    /// </summary>
    public readonly struct FluentTimeSpan
    {
        private readonly DateTime? _origin;

        public FluentTimeSpan(TimeSpan timeSpan, DateTime? origin)
        {
            TimeSpan = timeSpan;
            _origin = origin;
        }

        public TimeSpan TimeSpan { get; }

        /// <summary>
        /// The date the span before the given date.
        /// </summary>
        public DateTime Before(DateTime date)
        {
            return date - TimeSpan;
        }

        /// <summary>
        /// The date the span before the date it is counted from, or before now when it is
        /// counted from none.
        /// </summary>
        public DateTime Before()
        {
            return Before(_origin ?? DateTime.Now);
        }
    }
}
