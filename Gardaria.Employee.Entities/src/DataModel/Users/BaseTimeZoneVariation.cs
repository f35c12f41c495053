/*
 * Describes a time zone offset in minutes that is valid between two dates, and finds the entry
 * covering a given moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Entities.DataModel.Users
{
    public class BaseTimeZoneVariation
    {
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public int TimeZoneOffset { get; set; }

        /// <summary>
        /// Builds a new zeroed instance on every read.
        /// </summary>
        public static BaseTimeZoneVariation Empty => new BaseTimeZoneVariation() { BeginDate = default(DateTime), EndDate = default(DateTime), TimeZoneOffset = 0 };

        public TimeSpan OffsetToTimeSpan()
        {
            // Converts minutes to a TimeSpan: 120 gives 2 hours and -60 gives minus 1 hour.
            return TimeSpan.FromMinutes(TimeZoneOffset);
        }
    }

    public static class BaseTimeZoneVariationExtensions
    {
        public static BaseTimeZoneVariation GetActiveBaseTimeZoneVariation(this IEnumerable<BaseTimeZoneVariation> context, DateTime dateTime)
        {
            // Both bounds are inclusive; returns the first match in sequence order, or null when
            // no entry covers dateTime.
            return context.FirstOrDefault(baseTimeZoneVariation => baseTimeZoneVariation.BeginDate <= dateTime && baseTimeZoneVariation.EndDate >= dateTime);
        }
    }
}
