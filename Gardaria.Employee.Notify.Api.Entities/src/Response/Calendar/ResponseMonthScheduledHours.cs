/*
 * Maps a month's total scheduled hours, keyed by month and year, to a domain MonthScheduledHours,
 * either singly or lazily over a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar
{
    public class ResponseMonthScheduledHours
    {
        public int Month { get; set; }
        public int Year { get; set; }
        public TimeSpan TotalScheduledHours { get; set; }
    }

    public static class ResponseScheduledHoursExtended
    {
        public static IEnumerable<MonthScheduledHours> ToEntities(this IEnumerable<ResponseMonthScheduledHours> context)
        {
            // Null input gives null rather than an empty sequence.
            return context?.Select(ToEntity);
        }

        public static MonthScheduledHours ToEntity(this ResponseMonthScheduledHours context)
        {
            // Month and Year are copied without range checks, and TotalScheduledHours becomes
            // ScheduledHours.
            return new MonthScheduledHours
            {
                Month = context.Month,
                Year = context.Year,
                ScheduledHours = context.TotalScheduledHours
            };
        }
    }
}
