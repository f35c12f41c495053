/*
 * A calendar day holding its activities and memos, plus LINQ-style extensions over many days. They
 * flatten all activities, flatten the activities of one subclass, or pick days by exact date or an
 * inclusive range, each with an optional extra predicate. Results are lazy; only the null check on
 * the days argument runs at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using WelsaLin.Domain.Calendar.JsonConverters;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    public class CalendarDay
    {
        public DateTime Day { get; set; }

        /// <summary>
        /// JSON goes through ActivityJsonConverter because the list holds abstract Activity items.
        /// SQLite stores the list in ActivitiesBlobbed.
        /// </summary>
        [JsonConverter(typeof(ActivityJsonConverter))]
        [TextBlob(nameof(ActivitiesBlobbed))]
        public IEnumerable<Base.Activity> Activities { get; set; }

        public string ActivitiesBlobbed { get; set; }

        [TextBlob(nameof(DayMemosBlobbed))]
        public IEnumerable<DayMemo> DayMemos { get; set; }

        public string DayMemosBlobbed { get; set; }
    }

    public static class CalendarDayExtensions
    {
        public static IEnumerable<WelsaLin.Domain.Calendar.ValueObject.Base.Activity> Activities(this IEnumerable<CalendarDay> days, Func<WelsaLin.Domain.Calendar.ValueObject.Base.Activity, bool> predicate = null)
        {
            if (days == null)
            {
                throw new ArgumentNullException(nameof(days));
            }

            return

                predicate == null
                    ? days.SelectMany(x => x.Activities)
                    : days.SelectMany(x => x.Activities).Where(predicate);
        }

        public static IEnumerable<T> Activities<T>(this IEnumerable<CalendarDay> days, Func<T, bool> predicate = null) where T : WelsaLin.Domain.Calendar.ValueObject.Base.Activity
        {
            if (days == null)
            {
                throw new ArgumentNullException(nameof(days));
            }

            // The is T test keeps T and its subclasses and drops null entries, so a null activity
            // is skipped rather than cast.
            var activities = days
                .SelectMany(x => x.Activities)
                .Where(activity => activity is T)
                .Cast<T>();

            return predicate == null ? activities : activities.Where(predicate);
        }

        public static IEnumerable<CalendarDay> Filter(this IEnumerable<CalendarDay> days, DateTime from, DateTime? to = null, Func<CalendarDay, bool> predicate = null)
        {
            if (days == null)
            {
                throw new ArgumentNullException(nameof(days));
            }

            // Without to, Day must equal from exactly, time of day included. With to, both ends
            // are inclusive. The predicate runs only on days that passed the date test.
            return

                predicate == null
                    ? to == null
                        ? days.Where(current => current.Day.Equals(from))
                        : days.Where(current => current.Day >= from && current.Day <= to)
                    : (
                        to == null
                            ? days.Where(current => current.Day.Equals(from))
                            : days.Where(current => current.Day >= from && current.Day <= to)
                     ).Where(predicate);
        }
    }
}
